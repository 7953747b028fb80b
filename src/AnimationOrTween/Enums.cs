using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Play animation direction (Forward, Reverse, or Toggle).
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signs: -1 plays backward, 1 forward, 0 flips the current direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Enable condition.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// Disable condition.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Sign matches Direction, so disabling follows the play direction of equal sign.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// Method by which the mouse interaction starts the tween.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
	}
}

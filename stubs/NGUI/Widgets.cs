// Stand-in for the UI kit's widgets that the game's scripts use: a label's text, the button scale
// tween (only its enabled flag), the button message that a click sends on, and RandomRange. Nothing is
// drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButtonScale : MonoBehaviour
{
}

public class UIButtonMessage : MonoBehaviour
{
	// The object that receives the function; this button's own when none is set.
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (enabled) (target != null ? target : gameObject).SendMessage(functionName);
	}
}

public static class NGUITools
{
	// Both ends included.
	public static int RandomRange(int min, int max)
	{
		return min == max ? min : Random.Range(min, max + 1);
	}
}

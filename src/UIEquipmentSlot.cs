using UnityEngine;

/// <summary>
/// Reflects the database item retrieved from the equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// With no equipment set, the slot shows empty and Replace hands the item back unchanged.
	/// </summary>
	protected override InvGameItem observedItem
	{
		get { return (equipment != null) ? equipment.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}

using UnityEngine;

/// <summary>
/// Reflects the database item retrieved from the storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// With no storage set, the slot shows empty and Replace hands the item back unchanged.
	/// </summary>
	protected override InvGameItem observedItem
	{
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}

	protected override InvGameItem Replace (InvGameItem item)
	{
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}

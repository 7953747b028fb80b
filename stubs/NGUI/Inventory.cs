// Stand-in for the UI kit's inventory classes that its example scripts use: items, their databases,
// an equipment, a storage and the slot base that shows an item and swaps it with the one the pointer
// holds. The host puts the items in, as a scene would.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Boots, _LastDoNotUse }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Poor, Common, Fine, Rare, _LastDoNotUse }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem) { this.id = id; this.baseItem = baseItem; }
	public string name { get { return baseItem.name; } }
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	// Every database of the active objects.
	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items) if (item.id == id) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly InvGameItem[] items = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse];

	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }
	public InvGameItem GetItem(InvBaseItem.Slot slot) { return items[(int)slot]; }

	// Puts the item in the slot and gives back the one it held; an item of another slot is handed back.
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem old = items[(int)slot];
		items[(int)slot] = item;
		return old;
	}
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	readonly Dictionary<int, InvGameItem> items = new Dictionary<int, InvGameItem>();

	public InvGameItem GetItem(int slot) { InvGameItem item; return items.TryGetValue(slot, out item) ? item : null; }

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		InvGameItem old = GetItem(slot);
		items[slot] = item;
		return old;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	// The item the pointer holds.
	public static InvGameItem pointerItem;
	public UILabel label;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick()
	{
		pointerItem = Replace(pointerItem);
		Update();
	}

	void Update()
	{
		InvGameItem item = observedItem;
		if (label != null) label.text = item != null ? item.name : "";
	}
}

/*
 * Checks the inventory scripts against shared base items with known ids, slots and level ranges.
 * Some tests build their objects inside Host.Build and run them with Host.Frame, while others
 * build them directly and run them with Host.Click. Item slots get a child label, so the shown
 * item name can be read back. UIItemSlot.pointerItem is static, and each swap test sets it before
 * clicking.
 */
using StandIn;
using UnityEngine;
using Xunit;

// The UI kit's inventory example scripts.
public class InventoryTests : World
{
	/// <summary>
	/// The sword has id 1 and a level range of 5 to 9, which the equip tests check item levels
	/// against; the shield has id 2 and no range set.
	/// </summary>
	static readonly InvBaseItem sword = new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 5, maxItemLevel = 9 };
	static readonly InvBaseItem shield = new InvBaseItem { id = 2, name = "Shield", slot = InvBaseItem.Slot.Shield };

	/// <summary>
	/// Adds an InvDatabase on a new "Database" object and fills its items list with the given base
	/// items; given none, the list stays empty.
	/// </summary>
	static InvDatabase Database(params InvBaseItem[] items)
	{
		InvDatabase db = Obj("Database").AddComponent<InvDatabase>();
		db.items.AddRange(items);
		return db;
	}

	[Fact]
	public void EquipItemsEquipsTheListedItemsAndRemovesItself()
	{
		GameObject hero = Obj("Hero");
		Host.Build(() =>
		{
			Database(sword, shield);
			// Id 99 is in no database, so besides equipping the sword and shield, the test expects
			// the "Can't resolve the item ID of 99" message in the frame's log.
			hero.AddComponent<EquipItems>().itemIDs = new[] { 1, 2, 99 };
		});
		string log = Log(() => Host.Frame());
		InvEquipment eq = hero.GetComponent<InvEquipment>();
		InvGameItem weapon = eq.GetItem(InvBaseItem.Slot.Weapon);
		Assert.Same(sword, weapon.baseItem);
		// The item level must lie within the sword's range of 5 to 9, and the quality must be
		// below the enum's last marker.
		Assert.InRange(weapon.itemLevel, 5, 9);
		Assert.True(weapon.quality < InvGameItem.Quality._LastDoNotUse);
		Assert.Same(shield, eq.GetItem(InvBaseItem.Slot.Shield).baseItem);
		Assert.Contains("Can't resolve the item ID of 99", log);
		Assert.Null(hero.GetComponent<EquipItems>());
	}

	[Fact]
	public void EquipItemsUsesTheEquipmentAlreadyThere()
	{
		GameObject hero = Obj("Hero");
		InvEquipment eq = null;
		Host.Build(() =>
		{
			Database(sword);
			eq = hero.AddComponent<InvEquipment>();
			hero.AddComponent<EquipItems>().itemIDs = new[] { 1 };
		});
		Host.Frame();
		// The same instance shows that EquipItems adds no second InvEquipment when one is already
		// on the object.
		Assert.Same(eq, hero.GetComponent<InvEquipment>());
		Assert.NotNull(eq.GetItem(InvBaseItem.Slot.Weapon));
	}

	[Fact]
	public void EquipRandomItemEquipsAnItemOfTheFirstDatabase()
	{
		// Built without Host.Build; the click alone runs EquipRandomItem, which equips the
		// database's only item, the sword.
		GameObject b = Obj("Random");
		Box(b, 1);
		InvEquipment eq = Obj("Hero").AddComponent<InvEquipment>();
		Database(sword);
		b.AddComponent<EquipRandomItem>().equipment = eq;
		Host.Click(b);
		InvGameItem item = eq.GetItem(InvBaseItem.Slot.Weapon);
		Assert.Same(sword, item.baseItem);
		Assert.InRange(item.itemLevel, 5, 9);
	}

	[Fact]
	public void EquipRandomItemDoesNothingWithoutEquipmentOrItems()
	{
		GameObject b = Obj("Random");
		Box(b, 1);
		EquipRandomItem r = b.AddComponent<EquipRandomItem>();
		// The first click has an empty database and no equipment; the second has equipment but
		// still no items, and neither click equips anything.
		Database();
		Host.Click(b);
		r.equipment = Obj("Hero").AddComponent<InvEquipment>();
		Host.Click(b);
		Assert.Null(r.equipment.GetItem(InvBaseItem.Slot.Weapon));
	}

	/// <summary>
	/// Builds a slot object boxed with Box(g, 1), adds the slot script T and gives it a UILabel on
	/// a child named "Label", whose text the tests read back.
	/// </summary>
	static GameObject Slot<T>(out T slot) where T : UIItemSlot, new()
	{
		GameObject g = Obj("Slot");
		Box(g, 1);
		slot = g.AddComponent<T>();
		slot.label = Obj("Label", g).AddComponent<UILabel>();
		return g;
	}

	[Fact]
	public void EquipmentSlotShowsItsItemAndSwapsItWithThePointer()
	{
		UIEquipmentSlot slot;
		GameObject g = Slot(out slot);
		slot.equipment = Obj("Hero").AddComponent<InvEquipment>();
		slot.slot = InvBaseItem.Slot.Weapon;
		// Two separate items of the same base let Assert.Same tell which one sits in the slot and
		// which is on the pointer after the swap.
		InvGameItem old = new InvGameItem(1, sword), held = new InvGameItem(1, sword);
		slot.equipment.Equip(old);
		// The frame lets the slot show the equipped item's name on its label.
		Host.Frame();
		Assert.Equal("Sword", slot.label.text);
		UIItemSlot.pointerItem = held;
		Host.Click(g);
		Assert.Same(held, slot.equipment.GetItem(InvBaseItem.Slot.Weapon));
		Assert.Same(old, UIItemSlot.pointerItem);
	}

	[Fact]
	public void StorageSlotShowsItsItemAndSwapsItWithThePointer()
	{
		UIStorageSlot slot;
		GameObject g = Slot(out slot);
		slot.storage = Obj("Bag").AddComponent<UIItemStorage>();
		// Slot 2 of the storage starts empty, so the click places the held shield there and leaves
		// the pointer null.
		slot.slot = 2;
		InvGameItem held = new InvGameItem(2, shield);
		UIItemSlot.pointerItem = held;
		Host.Click(g);
		Assert.Same(held, slot.storage.GetItem(2));
		Assert.Null(UIItemSlot.pointerItem);
		Assert.Equal("Shield", slot.label.text);
	}

	[Fact]
	public void SlotsWithoutEquipmentOrStorageStayEmptyAndHandTheItemBack()
	{
		UIEquipmentSlot eqSlot;
		UIStorageSlot bagSlot;
		GameObject a = Slot(out eqSlot), b = Slot(out bagSlot);
		InvGameItem held = new InvGameItem(1, sword);
		UIItemSlot.pointerItem = held;
		Host.Click(a);
		Host.Click(b);
		// With neither equipment nor storage, the slots keep nothing: the held item stays on the
		// pointer and both labels stay empty.
		Assert.Same(held, UIItemSlot.pointerItem);
		Assert.Equal("", eqSlot.label.text);
		Assert.Equal("", bagSlot.label.text);
	}
}

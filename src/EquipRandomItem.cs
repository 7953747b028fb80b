/*
 * On click, equips one randomly chosen item from the first database's list into the assigned
 * equipment, with random quality and level.
 */
using UnityEngine;

/// <summary>
/// Equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		var list = InvDatabase.list[0].items;
		if (list.Count == 0) return;

		const int maxQualityIndex = (int)InvGameItem.Quality._LastDoNotUse;

		int i = Random.Range(0, list.Count);
		var baseItem = list[i];
		// The list position serves as the item ID here.
		var item = new InvGameItem(i, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQualityIndex);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}

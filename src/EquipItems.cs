/*
 * At start, looks up each listed item ID, gives it a random quality and level, and equips it on
 * this object's InvEquipment, adding one if absent. It then removes this component.
 */
using UnityEngine;

/// <summary>
/// Equips the specified items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Items that should be equipped.
	/// </summary>

	public int[] itemIDs;

	/// <summary>
	/// Equip all specified items.
	/// </summary>

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

			// Integer Random.Range excludes its upper bound, so the _LastDoNotUse marker is never
			// rolled.
			const int maxQualityIndex = (int)InvGameItem.Quality._LastDoNotUse;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQualityIndex);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Unconditional, so the component removes itself after one Start even with no IDs.
		Destroy(this);
	}
}

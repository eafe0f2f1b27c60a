using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attaching this component to an object will reassign a random item to the specified equipment slot on click.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Items are drawn only from the first database. The list index also serves as the item ID.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// With an empty list, nothing is equipped.
		if (items.Count == 0) return;

		int qualityLevels = 12;
		int i = Random.Range(0, items.Count);
		InvBaseItem bi = items[i];
		InvGameItem gi = new InvGameItem(i, bi);
		gi.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
		gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(gi);
	}
}

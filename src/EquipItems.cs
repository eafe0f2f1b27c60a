using UnityEngine;

/// <summary>
/// All this script does is quickly equip a series of items by their ID. Can be used for testing.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;
	
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			
			// Adds an InvEquipment component if the object lacks one.
			if (eq == null)
				eq = gameObject.AddComponent<InvEquipment>();
			
			// Quality is a random value from 0 to 11, cast to InvGameItem.Quality.
			int qualityLevels = 12;
			
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int val = itemIDs[i];
				
				InvBaseItem bi = InvDatabase.FindByID(val);
				
				if (bi != null)
				{
					InvGameItem gi = new InvGameItem(val, bi);
					gi.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
					gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + val);
			}
		}
		// The component removes itself after one pass, so equipping happens only once per object.
		Destroy(this);
	}
}

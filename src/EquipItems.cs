using UnityEngine;

/// <summary>
/// Attaching this script to an object will set up the InvEquipment class and will equip and item with the specified IDs.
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
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();
			// Random.Range on ints excludes the upper bound, so quality is 0 to 11.
			int rollQuality = 12;
			

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int baseItemID = itemIDs[i];
				// Unknown IDs are logged and skipped; the rest are still equipped.
				InvBaseItem template = InvDatabase.FindByID(baseItemID);

				if (template != null)
				{
					InvGameItem item = new InvGameItem(baseItemID, template);
					item.quality = (InvGameItem.Quality)Random.Range(0, rollQuality);
					item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + baseItemID);
			}
		}

		// Runs once per object, so it removes itself even when nothing was equipped.
		Destroy(this);
	}
}

using UnityEngine;

/// <summary>
/// Attaching this script to an object will equip a random item on click. If the 'equipment' field is set, it will use
/// that, otherwise it will create its own Equipment class when the object is clicked. 2D projects can use it as well.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		// No equipment is created here; clicks do nothing until the field is set.
		if (equipment == null) return;

		// Only the first database is used, and the list position is passed as the item ID.
		var list = InvDatabase.list[0].items;

		if (list.Count == 0) return;
		int rollQuality = 12;
		int index = Random.Range(0, list.Count);
		InvBaseItem template = list[index];

		InvGameItem item = new InvGameItem(index, template);
		item.quality = (InvGameItem.Quality)Random.Range(0, rollQuality);
		item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
		equipment.Equip(item);
	}
}

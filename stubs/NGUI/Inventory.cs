// Replacement for NGUI's inventory classes, written from their callers EquipItems and EquipRandomItem.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public int id;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Ruined, Poor, Cracked, Used, Common, Fine, Good, Great, Rare, Heroic, Epic, Legendary }

	public readonly int baseItemID;
	public readonly InvBaseItem baseItem;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi)
	{
		baseItemID = id;
		baseItem = bi;
	}
}

public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> loaded = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	// The databases of the live objects, in the order they woke.
	public static List<InvDatabase> list {
		get {
			loaded.RemoveAll(db => !db);
			return loaded;
		}
	}

	void Awake() { loaded.Add(this); }

	public static InvBaseItem FindByID(int id)
	{
		foreach (var db in list)
			foreach (var item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	public readonly List<InvGameItem> equippedItems = new List<InvGameItem>();

	/// <summary>
	/// Every item is appended, so a second item never replaces the first. NGUI's Equip, unlike this
	/// stub, puts the item in its slot and returns the one it replaced.
	/// </summary>
	public void Equip(InvGameItem item) { equippedItems.Add(item); }
}

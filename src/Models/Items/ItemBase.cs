using System.Collections.Generic;
using Assets.Scripts.Controllers.LockedData;

namespace Assets.Scripts.Models.Items
{
	/// <summary>
	/// Definition shared by every item kind; each subclass fills it from JSON in its GetModel.
	/// An item is found by any of its Names, and Names[0] is the name it is saved under.
	/// </summary>
	public class ItemBase
	{
		/// <summary>
		/// World object of an item lying in the world when its class names none.
		/// </summary>
		public const string DEFAULT_SPAWN_PREFAB = "Prefabs/Items/item_bag";

		public List<string> Names = new List<string>();
		public string LocalizedName;
		public string LocalizedDescription;
		public string Icon;
		public string CategoryIcon;
		public string Prefab;
		public string DefaultSpawnPrefab;
		public LockedInt ShopPrice;
		public float CraftTime;
		public float CraftPointsToLearn;
		public bool NeedWorkbench;
		public bool IsStackable;
		public int MaxInSlot = 1;
		public Dictionary<string, int> Recipe = new Dictionary<string, int>();
		public float MaxConditionPoints;
		public int DamagePoints;
		public bool IsSelectable;
		public bool IsBreakable;
		public bool IsPackage;
		public bool IsConsumable;
		public bool IsUsedUnderwater;
		public CraftCategory CraftCategory;
		public ItemCategory ItemCategory;

		/// <summary>
		/// Null gives the common DEFAULT_SPAWN_PREFAB.
		/// </summary>
		public ItemBase(string defaultSpawnPrefab)
		{
			DefaultSpawnPrefab = defaultSpawnPrefab ?? DEFAULT_SPAWN_PREFAB;
		}
	}
}

/*
 * Base class that adds an in-hand prefab name and marks each instance selectable when constructed.
 */
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
	public class ItemHandy : ItemBase
	{
		public string InHandPrefab;

		public ItemHandy() : base(null)
        {
            IsSelectable = true;
        }
	}
}

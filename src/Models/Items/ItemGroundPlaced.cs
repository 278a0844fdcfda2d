/*
 * Base class that holds two prefab names for its subclasses and makes each instance selectable at
 * construction.
 */
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models.Items
{
    public class ItemGroundPlaced : ItemBase
    {
		public string Prefab;
		public string TemplatePrefab;

		public ItemGroundPlaced() : base(null)
        {
            IsSelectable = true;
        }
    }
}

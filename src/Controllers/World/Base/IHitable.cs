using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Controllers.World.Base
{
    /// <summary>
    /// An object that tools and weapons can hit.
    /// </summary>
    public interface IHitable
    {
        void Hit(ItemBase item, float damage);

        MaterialType GetMaterialType();
    }
}

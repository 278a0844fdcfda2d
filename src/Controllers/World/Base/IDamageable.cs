namespace Assets.Scripts.Controllers.World.Base
{
    /// <summary>
    /// An object with hit points that a hit can show in the HUD log.
    /// </summary>
    public interface IDamageable
    {
        float GetHp();

        float GetMaxHp();

        bool NeedShowDamage();
    }
}

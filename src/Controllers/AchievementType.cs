/*
 * Achievement kinds; each name becomes part of its PlayerPrefs key.
 */
namespace Assets.Scripts.Controllers
{
    public enum AchievementType
    {
        Workman,
        Watermage
    }
}

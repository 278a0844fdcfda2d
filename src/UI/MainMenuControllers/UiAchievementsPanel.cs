/*
 * Declares an empty class with no members or behavior.
 */
namespace Assets.Scripts.UI.MainMenuControllers
{
    public class UiAchievementsPanel
    {
    }
}

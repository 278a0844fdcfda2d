/*
 * Holds one AchievementsController, created by the constructor and exposed through a property only
 * this class can set.
 */
namespace Assets.Scripts.Controllers
{
    public class SocialManager
    {
        public AchievementsController AchievementsController { get; private set; }

        public SocialManager()
        {
            AchievementsController = new AchievementsController();
        }
    }
}

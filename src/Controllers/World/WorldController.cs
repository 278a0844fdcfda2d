/*
 * Owns the level's game clock. Init builds it from the data manager's common parameters, and each
 * Update passes the frame time on to it.
 */
namespace Assets.Scripts.Controllers.World
{
    /// <summary>
    /// World-wide state of the level: its clock.
    /// </summary>
    public class WorldController
    {
        public GameTimeController GameTimeController { get; private set; }

        public void Init(GameManager gameManager)
        {
            GameTimeController = new GameTimeController();
            GameTimeController.Init(gameManager.DataManager.CommonParameters);
        }

        public void Update(float deltaTime)
        {
            GameTimeController.Update(deltaTime);
        }
    }
}

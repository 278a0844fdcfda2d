namespace Assets.Scripts.Controllers.PlayerActions
{
    /// <summary>
    /// A timed action of the player (a swing, ...); the player updates it each frame and drops it
    /// once IsDone.
    /// </summary>
    public abstract class BasePlayerAction
    {
        public bool IsDone { get; protected set; }

        protected float ElapsedTime { get; private set; }

        public virtual void Init()
        {
            IsDone = false;
            ElapsedTime = 0;
        }

        public virtual void OnUpdate(float deltaTime)
        {
            ElapsedTime += deltaTime;
        }
    }
}

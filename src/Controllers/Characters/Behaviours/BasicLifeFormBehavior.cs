using Assets.Scripts.Controllers.ZoneSystem;
using Assets.Scripts.Tools.FiniteStateMachine;

namespace Assets.Scripts.Controllers.Characters.Behaviours
{
    /// <summary>
    /// A creature's state machine. The base states are the kinds of state every creature has; a
    /// creature's behaviour derives its own states from them.
    /// </summary>
    public abstract class BasicLifeFormBehavior : StateMachine<BasicLifeForm>
    {
        protected BasicLifeFormBehavior(BasicLifeForm stateParams) : base(stateParams)
        {
        }

        /// <summary>
        /// Enters the first state.
        /// </summary>
        public abstract void Activate();

        /// <summary>
        /// Updates CurrentWorry from the player's distance.
        /// </summary>
        public abstract void CalculateFear();

        public abstract void Move(PathTarget target);

        public abstract class BaseIdleState : State<BasicLifeForm>
        {
        }

        public abstract class BaseWalkState : State<BasicLifeForm>
        {
        }

        public abstract class BaseRunState : State<BasicLifeForm>
        {
        }

        /// <summary>
        /// Final: the creature stops and plays its death animation.
        /// </summary>
        public class BaseDeadState : State<BasicLifeForm>
        {
            public override void Enter()
            {
                StateParams.NavigationAgent.MoveSpeed = 0;
                StateParams.NavigationAgent.CurrentPath = null;
                StateParams.SetAnimationState("Death");
            }
        }
    }
}

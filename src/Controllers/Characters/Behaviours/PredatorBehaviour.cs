/*
 * Drives a predator animal through a finite-state machine of idle, walk, run, attack and go-back
 * states, all reading and writing one shared PredatorAnimal. After a zone check in idle and walk,
 * each state's Update handles death first, then refreshes the squared player distance and calls
 * CalculateFear. Whether worry is above or below ReactionLevelWorry decides between chasing and
 * retreating, and squared-distance thresholds choose between running and attacking. Idle and walk
 * do nothing at all while the habitat zone's state is None, but the chase and go-back states run
 * whatever the zone state is. Move and DamagePlayer carry out the chosen action through the
 * navigation agent and the character controller.
 */
using Assets.Scripts.Controllers.Characters;
using Assets.Scripts.Controllers.ZoneSystem;
using Assets.Scripts.Controllers.ZoneSystem.ZoneApi;
using Assets.Scripts.Tools.FiniteStateMachine;
using UnityEngine;
using UnityEngine.AI;

namespace Assets.Scripts.Controllers.Characters.Behaviours
{
    public class PredatorBehaviour : BasicLifeFormBehavior
    {
        /// <summary>
        /// Same object passed to the base constructor, kept with its concrete type so predator-only
        /// fields such as the attack distance are reachable.
        /// </summary>
        protected PredatorAnimal StateParams;
        /// <summary>
        /// Read live from the habitat's zone API on every access, so states see a zone change on
        /// their next Update.
        /// </summary>
        public NavZoneApiState ZoneState { get { return StateParams.Habitat.ZoneApi.State; } }

        public PredatorBehaviour(PredatorAnimal sharedParams) : base(sharedParams)
        {
            StateParams = sharedParams;
            // Starts the one-second countdown, so the first worry increase comes about a second
            // after the player first enters range.
            _worryTimer = 1f;
        }

        public override void Activate()
        {
            GoTo<PredatorIdleState>();
        }

        /// <summary>
        /// Worry rises only while the squared distance is below DefaultDistanceToAttack (400 by
        /// default, i.e. 20 units), by MaxWorry / 2 once per second while below MaxWorry; out of
        /// range it decays by one per second. With PredatorAnimal.Init's values (MaxWorry 2,
        /// ReactionLevelWorry 1), worry goes 0 to 1 to 2, so it first exceeds the reaction level
        /// about two seconds after the player comes close, and falls back below it just over a
        /// second after the player leaves.
        /// </summary>
        public override void CalculateFear()
        {
            if (StateParams.SqrDistanceToPlayer < StateParams.DefaultDistanceToAttack)
            {
                // Reports this animal and its squared distance to the player on every frame it is
                // in range.
                StateParams.Player.UpdateNearAnimal(StateParams.SqrDistanceToPlayer, StateParams);
                if (StateParams.CurrentWorry < StateParams.MaxWorry)
                {
                    // _worryTimer is not reset when the player leaves range, so a partly elapsed
                    // countdown carries over to the next approach.
                    if (_worryTimer > 0)
                    {
                        _worryTimer -= Time.deltaTime;
                    }
                    else
                    {
                        _worryTimer = 1f;
                        StateParams.CurrentWorry += StateParams.MaxWorry / 2f;
                    }
                }
            }
            else if (StateParams.CurrentWorry > 0)
            {
                // Decay stops once worry is no longer positive, so it can end below zero by at
                // most one frame's delta time.
                StateParams.CurrentWorry -= Time.deltaTime;
            }
        }

        /// <summary>
        /// Stands still for five seconds, then walks; a worried predator instead attacks within 2
        /// units (squared distance under 4) or runs at the player otherwise.
        /// </summary>
        public class PredatorIdleState : BaseIdleState
        {
            private PredatorBehaviour _behavior;

            public override void Enter()
            {
                // Fsm is cast to reach ZoneState and CalculateFear, which belong to
                // PredatorBehaviour rather than the base machine.
                _behavior = (PredatorBehaviour) Fsm;
                StateParams.WaitAnimationTime = 5;
                StateParams.NavigationAgent.MoveSpeed = 0;
                StateParams.SetAnimationState("Idle");
            }

            public override void Update()
            {
                // While the zone state is None nothing happens here, not even the death check or
                // the idle countdown.
                if (_behavior.ZoneState == NavZoneApiState.None)
                    return;

                if (StateParams.Health <= 0f)
                {
                    GoTo<BaseDeadState>();
                    return;
                }

                // Distance and fear are refreshed only while the zone tracks the player; otherwise
                // the previous worry value is used unchanged.
                if (_behavior.ZoneState == NavZoneApiState.TrackPlayer)
                {
                    StateParams.UpdateSqrDistanceToPlayer();
                    _behavior.CalculateFear();
                }

                if (StateParams.CurrentWorry > StateParams.ReactionLevelWorry)
                {
                    if (StateParams.SqrDistanceToPlayer < 4)
                        GoTo<PredatorAttackState>();
                    else
                        GoTo<PredatorRunState>();
                }

                if (StateParams.WaitAnimationTime > 0)
                    StateParams.WaitAnimationTime -= Time.deltaTime;
                else
                    GoTo<PredatorWalkState>();
            }
        }

        /// <summary>
        /// Follows the waypoint path at walk speed until worry passes the reaction level, then
        /// switches to running.
        /// </summary>
        public class PredatorWalkState : BaseWalkState
        {
            private PredatorBehaviour _behavior;

            public override void Enter()
            {
                // An existing path is kept, so coming back from idle resumes the earlier waypoint
                // route instead of planning a new one.
                if (StateParams.NavigationAgent.CurrentPath == null)
                    StateParams.NavigationAgent.UpdatePath(PathTarget.Waypoint);
                _behavior = (PredatorBehaviour) Fsm;
                StateParams.NavigationAgent.MoveSpeed = StateParams.WalkSpeed;
                StateParams.SetAnimationState("Walk");
            }

            public override void Update()
            {
                if (_behavior.ZoneState == NavZoneApiState.None)
                    return;

                if (StateParams.Health <= 0f)
                {
                    GoTo<BaseDeadState>();
                    return;
                }

                if (_behavior.ZoneState == NavZoneApiState.TrackPlayer)
                {
                    StateParams.UpdateSqrDistanceToPlayer();
                    _behavior.CalculateFear();
                }

                if (StateParams.CurrentWorry > StateParams.ReactionLevelWorry)
                    GoTo<PredatorRunState>();

                _behavior.Move(PathTarget.Waypoint);
            }
        }

        /// <summary>
        /// Seconds left before the next worry increase in CalculateFear; set back to one second
        /// after each increase.
        /// </summary>
        private float _worryTimer;

        /// <summary>
        /// Chases the player at run speed, attacks once within about 3.16 units (squared distance
        /// 10), and goes back when worry falls below the reaction level.
        /// </summary>
        public class PredatorRunState : BaseRunState
        {
            private PredatorBehaviour _behavior;

            public override void Enter()
            {
                _behavior = (PredatorBehaviour) Fsm;
                // Drops any waypoint or go-back path first; Move relies on a null path to decide
                // when the chase needs re-planning.
                StateParams.NavigationAgent.CurrentPath = null;
                StateParams.NavigationAgent.UpdatePath(PathTarget.Player);
                StateParams.NavigationAgent.MoveSpeed = StateParams.RunSpeed;
                StateParams.SetAnimationState("Run");
            }

            public override void Update()
            {
                if (StateParams.Health <= 0f)
                {
                    GoTo<BaseDeadState>();
                    return;
                }

                // Updated unconditionally here, unlike in idle and walk, because this state never
                // checks the zone state.
                StateParams.UpdateSqrDistanceToPlayer();
                _behavior.CalculateFear();

                if (StateParams.CurrentWorry < StateParams.ReactionLevelWorry)
                    GoTo<PredatorGoBackState>();
                if (StateParams.SqrDistanceToPlayer <= 10)
                    GoTo<PredatorAttackState>();
                else
                    _behavior.Move(PathTarget.Player);
            }
        }

        /// <summary>
        /// Stands still and damages the player while within squared distance 10, running again once
        /// the player moves beyond it.
        /// </summary>
        public class PredatorAttackState : State<BasicLifeForm>
        {
            private PredatorBehaviour _behavior;

            public override void Enter()
            {
                _behavior = (PredatorBehaviour) Fsm;
                StateParams.NavigationAgent.MoveSpeed = 0;
                StateParams.SetAnimationState("Attack");
            }

            public override void Update()
            {
                if (StateParams.Health <= 0f)
                {
                    GoTo<BaseDeadState>();
                    return;
                }

                StateParams.UpdateSqrDistanceToPlayer();
                _behavior.CalculateFear();

                if (StateParams.CurrentWorry < StateParams.ReactionLevelWorry)
                    GoTo<PredatorGoBackState>();

                // Same threshold as the run state, so the two swap at squared distance 10: at 9 it
                // attacks, at 11 it chases.
                if (StateParams.SqrDistanceToPlayer > 10)
                    GoTo<PredatorRunState>();
                else
                    _behavior.DamagePlayer();
            }
        }

        /// <summary>
        /// Walks the go-back path at walk speed, turning to chase again if worry rises above the
        /// reaction level.
        /// </summary>
        public class PredatorGoBackState : State<BasicLifeForm>
        {
            private PredatorBehaviour _behavior;

            public override void Enter()
            {
                _behavior = (PredatorBehaviour) Fsm;
                StateParams.NavigationAgent.UpdatePath(PathTarget.GoBack);
                StateParams.NavigationAgent.MoveSpeed = StateParams.WalkSpeed;
                StateParams.SetAnimationState("Walk");
            }

            public override void Update()
            {
                if (StateParams.Health <= 0f)
                {
                    GoTo<BaseDeadState>();
                    return;
                }

                StateParams.UpdateSqrDistanceToPlayer();
                _behavior.CalculateFear();

                if (StateParams.CurrentWorry > StateParams.ReactionLevelWorry)
                    GoTo<PredatorRunState>();
                _behavior.Move(PathTarget.GoBack);
            }
        }

        /// <summary>
        /// Waypoint and go-back targets always follow the agent's current path; for the player
        /// target a missing path is re-planned only while the predator is still worried, otherwise
        /// it returns to idle.
        /// </summary>
        public override void Move(PathTarget target)
        {
            if (target == PathTarget.Waypoint || target == PathTarget.GoBack)
            {
                StateParams.NavigationAgent.MoveOnPath(target);
            }
            else
            {
                if (StateParams.NavigationAgent.CurrentPath == null)
                {
                    if (StateParams.CurrentWorry > StateParams.ReactionLevelWorry)
                        StateParams.NavigationAgent.UpdatePath(target);
                    else
                        GoTo<PredatorIdleState>();
                }
                else
                {
                    StateParams.NavigationAgent.MoveOnPath(target);
                }
            }
        }

        /// <summary>
        /// Called every frame in the attack state; each time DamageTimer reaches zero it is reset
        /// to DamageAnimTime and DamagePerSec is dealt, so with DamageAnimTime 1.5 and DamagePerSec
        /// 10 the player loses 10 every 1.5 seconds.
        /// </summary>
        private void DamagePlayer()
        {
            var dt = Time.deltaTime;
            var lookDirection = (StateParams.Player.CachedTransform.position - StateParams.CachedTransform.position).normalized;
            // Faces the player each frame, including any height difference in the look direction.
            StateParams.CachedTransform.localRotation = Quaternion.LookRotation(lookDirection);
            // A fixed downward step of 9.8 units per second, not an accelerating fall, keeps the
            // stationary attacker pressed toward the ground.
            if (!StateParams.CharController.isGrounded)
                StateParams.CharController.Move(new Vector3(0, -9.8f * dt, 0));
            StateParams.DamageTimer -= dt;
            if (StateParams.DamageTimer <= 0)
            {
                StateParams.DamageTimer = StateParams.DamageAnimTime;
                if (!string.IsNullOrEmpty(StateParams.AttackSound))
                    StateParams.PlaySound(StateParams.AttackSound);
                StateParams.Player.MakeDamage(StateParams.DamagePerSec);
            }
        }
    }
}

using System;

namespace Assets.Scripts.Controllers.PlayerActions
{
    /// <summary>
    /// One melee swing: OnAttackTime fires once at the hit moment of the swing, and the action is
    /// done when the swing ends.
    /// </summary>
    public class MeleeAttack : BasePlayerAction
    {
        private const float HIT_TIME = 0.3f;
        private const float SWING_TIME = 0.6f;

        public event Action OnAttackTime;

        private bool _hitDone;

        public override void Init()
        {
            base.Init();
            _hitDone = false;
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            if (!_hitDone && ElapsedTime >= HIT_TIME)
            {
                _hitDone = true;
                if (OnAttackTime != null)
                    OnAttackTime();
            }

            if (ElapsedTime >= SWING_TIME)
                IsDone = true;
        }
    }
}

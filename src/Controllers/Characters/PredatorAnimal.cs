/*
 * Predator animal that builds its references and a PredatorBehaviour state machine in Init, then
 * runs the current state's Update from OnUpdate. The squared player distance is recomputed only
 * when a state asks for it.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Characters.Behaviours;
using Assets.Scripts.Controllers.ZoneSystem;
using Assets.Scripts.Tools.FiniteStateMachine;
using UnityEngine;
using UnityEngine.AI;

namespace Assets.Scripts.Controllers.Characters
{
    public class PredatorAnimal : BasicLifeForm
    {
        public float DamagePerSec;
        public float DamageAnimTime;
        public string AttackSound;
        public float DamageTimer;
        /// <summary>
        /// Compared with a squared distance, so 400 means the player must be within 20 units to
        /// raise worry.
        /// </summary>
        public float DefaultDistanceToAttack = 400;
        private float _currentDistanceToAttack;

        protected override void OnUpdate()
        {
            Behaviour.CurrentState.Update();
        }
        
        public override void UpdateSqrDistanceToPlayer()
        {
            SqrDistanceToPlayer = (CachedTransform.position - Player.CachedTransform.position).sqrMagnitude;
        }

        public override void Init(GameManager gameManager)
        {
            base.Init(gameManager);
            Animator = GetComponent<Animator>();
            AnimationStates = new List<string>
            {
                "Idle",
                "Walk",
                "Run",
                "Attack",
                "Death"
            };
            CachedTransform = transform;
            Player = GameManager.LevelManager.Player;
            CharController = GetComponent<CharacterController>();
            NavigationAgent = gameObject.GetComponent<NavigationAgent>();
            Behaviour = new PredatorBehaviour(this);
            NavigationAgent.Initialize(this);
            // Starts above the 400 threshold so no worry builds before the first real distance
            // update.
            SqrDistanceToPlayer = 1000;
            CurrentWorry = 0;
            ReactionLevelWorry = 1;
            MaxWorry = 2;
            // Activated last so the idle state's Enter runs after every field above is set.
            Behaviour.Activate();
        }
    }
}

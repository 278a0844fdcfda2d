using System.Collections.Generic;
using Assets.Scripts.Controllers.Characters.Behaviours;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Controllers.ZoneSystem;
using Assets.Scripts.Models;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.MultiplayerWorld;
using UnityEngine;

namespace Assets.Scripts.Controllers.Characters
{
    /// <summary>
    /// A creature. After Init its Behaviour runs every frame; it moves through its NavigationAgent
    /// inside its Habitat and loses Health to the player's hits.
    /// </summary>
    public abstract class BasicLifeForm : MonoBehaviour, IHitable, IDamageable
    {
        public NavZone Habitat;
        public float Health = 100;
        public float WalkSpeed = 2;
        public float RunSpeed = 6;
        /// <summary>
        /// Seconds the current state still waits; the states count it down.
        /// </summary>
        public float WaitAnimationTime;
        public float CurrentWorry;
        public float ReactionLevelWorry;
        public float MaxWorry;
        public float SqrDistanceToPlayer;
        /// <summary>
        /// The key in WorldObjectsPool.AnimalsPool.
        /// </summary>
        public int Id;

        public GameManager GameManager { get; private set; }
        public PlayerViewController Player { get; protected set; }
        public Transform CachedTransform { get; protected set; }
        public CharacterController CharController { get; protected set; }
        public NavigationAgent NavigationAgent { get; protected set; }
        public BasicLifeFormBehavior Behaviour { get; protected set; }
        public Animator Animator { get; protected set; }
        public List<string> AnimationStates { get; protected set; }

        private float _maxHealth;

        public virtual void Init(GameManager gameManager)
        {
            GameManager = gameManager;
            _maxHealth = Health;
            WorldObjectsPool.AddLifeForm(this);
        }

        private void Update()
        {
            if (Behaviour != null)
                OnUpdate();
        }

        protected abstract void OnUpdate();

        public abstract void UpdateSqrDistanceToPlayer();

        /// <summary>
        /// Sets the animator trigger of the state and resets the triggers of the other states.
        /// </summary>
        public void SetAnimationState(string state)
        {
            foreach (var animationState in AnimationStates)
                Animator.ResetTrigger(animationState);
            Animator.SetTrigger(state);
        }

        public void PlaySound(string soundName)
        {
            GameManager.SoundManager.PlayGameFx(soundName);
        }

        public void DestroyObject()
        {
            Destroy(gameObject);
        }

        #region IHitable, IDamageable

        public void Hit(ItemBase item, float damage)
        {
            Health -= item.DamagePoints;
        }

        public MaterialType GetMaterialType()
        {
            return MaterialType.Meat;
        }

        public float GetHp()
        {
            return Health;
        }

        public float GetMaxHp()
        {
            return _maxHealth;
        }

        public bool NeedShowDamage()
        {
            return true;
        }

        #endregion
    }
}

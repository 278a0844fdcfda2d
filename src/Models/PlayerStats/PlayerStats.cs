/*
 * Defines two kinds of player stat and a manager that owns them. Changing stats (hunger, thirst,
 * health, comfort, sprint, oxygen) move with time or item use within a min–max range. Upgradable
 * stats collect points against per-level thresholds. PlayerStatsManager.Initialize must run first:
 * it builds both dictionaries, points the named fields at the same objects, and writes starting
 * values. UpdateMainPlayerStats is the tick: it drains hunger and thirst, moves oxygen, damages
 * health while any of them is exhausted, reports death at zero health, and otherwise may
 * regenerate health.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items;

namespace Assets.Scripts.Models.PlayerStats
{
	/// <summary>
	/// Initialize sets everything except CurrentValue and StatIcon, which the caller must assign.
	/// </summary>
	public class PlayerStatBase
    {
		public string StatName;
        public string StatNameLocalized;
        public string StatIcon;
		public float MinValue;
		public float MaxValue;
		public float CurrentValue;

        public PlayerStatBase()
        {
        }

		public void Initialize(string statName, string localizationName, float minValue, float maxValue)
		{
			this.StatName = statName;
            this.StatNameLocalized = localizationName;
			this.MinValue = minValue;
			this.MaxValue = maxValue;
		}
	}

	public class PlayerStatChanging : PlayerStatBase
    {
        public float BaseChangeSpeed;
        // Стата изменяется со временем
        public PlayerStatChanging() { }

		/// <summary>
		/// Adds a signed change, clamps it to the range, and reports which bound was hit. Example:
		/// health 90 with max 100, plus 20, gives 110, which clamps to 100 and returns 1; a result
		/// inside the range returns 0.
		/// </summary>
		public int UpdateStat(float changeAmount)
		{
            CurrentValue += changeAmount;

            if (CurrentValue < MinValue) 
            {
				CurrentValue = MinValue;
                return -1;
            }
            if (CurrentValue > MaxValue) 
			{
				CurrentValue = MaxValue;
                return 1;
            }

            return  0;
		}

        /// <summary>
        /// Subtracts deltaTime × BaseChangeSpeed only while the value is positive, so one tick can
        /// push it below zero before the next tick resets it to 0. Example: speed 5 at value 2 with
        /// delta 1 gives −3, then 0 on the next call.
        /// </summary>
        public void UpdateStatTimed(float deltaTime) 
        {
            if (CurrentValue > 0)
            {
                this.CurrentValue -= deltaTime * BaseChangeSpeed;
            }
            else
            {
                CurrentValue = 0;
            }
        }
	}

    /// <summary>
    /// CurrentValue is a running total of points and is never reset on level-up. CurrentLevel
    /// indexes MaxOnLevels.
    /// </summary>
    public class PlayerStatUpgradable : PlayerStatBase
    {
        public int CurrentLevel;
        public List<float> MaxOnLevels;
        // Стата изменяется по мере использания
        public PlayerStatUpgradable() { }

        public void AddLevels(List<float> levelsMax) 
        {
            MaxOnLevels = levelsMax;
        }

        /// <summary>
        /// AddLevels must have been called first. Reaching the current threshold raises the level
        /// by at most one per call; at the last level the value is capped instead. Example with
        /// thresholds 100, 250, …, 1200: 90 + 20 at level 0 moves to level 1, while 1190 + 20 at
        /// level 4 caps at 1200.
        /// </summary>
        public void AddPoints(float points)
        {
            this.CurrentValue += points;
            if (this.CurrentValue >= this.MaxOnLevels[this.CurrentLevel])
            {
                if (this.MaxOnLevels.Count > this.CurrentLevel + 1)
                {
                    this.CurrentLevel += 1;
                }
                else
                {
                    this.CurrentValue = MaxOnLevels[this.CurrentLevel];
                }
            }
        }

        /// <summary>
        /// Points as a fraction of the final threshold. Example: Medical's default 5 points / 1200
        /// ≈ 0.004.
        /// </summary>
        public float GetProgressToMax() 
        {
            return this.CurrentValue / this.MaxOnLevels[this.MaxOnLevels.Count - 1];
        }

        public float GetProgressToCurrentLevel() 
        {
            // Because points are cumulative, 110 points at level 1 gives 110 / 250 = 0.44.
            return this.CurrentValue / this.MaxOnLevels[this.CurrentLevel];
        }
	}
    
    public class PlayerStatsManager
    {
        /// <summary>
        /// Both dictionaries hold the same objects as the named fields, so a change through either
        /// is seen by the other. Sprint is reachable only through Stats.
        /// </summary>
        public Dictionary<string, PlayerStatChanging> Stats;
        public Dictionary<string, PlayerStatUpgradable> UpgradableStats;
        
		public PlayerStatChanging Health;
        public PlayerStatChanging Hunger;
		public PlayerStatChanging Thirst;
		public PlayerStatChanging Comfort;
		public PlayerStatChanging O2Level;

		public PlayerStatUpgradable Strength;
		public PlayerStatUpgradable Agility;
		public PlayerStatUpgradable Luck;
		
		public PlayerStatUpgradable Medical;
		public PlayerStatUpgradable Craft;
		public PlayerStatUpgradable Electronics;
		public PlayerStatUpgradable Mechanics;
		public PlayerStatUpgradable Farming;

        private Character _character;

        public void Initialize(Character character) 
        {
            _character = character;
            InitializeStats();
            InitializeUpgradableStats();
            WriteDefaults();
        }

        private void InitializeStats()
        {
            Stats = new Dictionary<string, PlayerStatChanging>();

            Stats["Hunger"] = new PlayerStatChanging();
            Stats["Hunger"].Initialize("Hunger", "stat-hunger", 0, 3000);

            Stats["Thirst"] = new PlayerStatChanging();
            Stats["Thirst"].Initialize("Thirst", "stat-thirst", 0, 3000);

            Stats["Health"] = new PlayerStatChanging();
            Stats["Health"].Initialize("Health", "stat-health", 0, 100);

            Stats["Comfort"] = new PlayerStatChanging();
            Stats["Comfort"].Initialize("Comfort", "stat-comfort", -20, 20);

			Stats["Sprint"] = new PlayerStatChanging();
            Stats["Sprint"].Initialize("Sprint", "stat-sprint", 0, 100);

			Stats["O2Level"] = new PlayerStatChanging();
            Stats["O2Level"].Initialize("O2Level", "stat-o2level", 0, 100);
            
            this.Health = Stats["Health"];
            this.Hunger = Stats["Hunger"];
            this.Thirst = Stats["Thirst"];
            this.Comfort = Stats["Comfort"];
            this.O2Level = Stats["O2Level"];

            // Per unit of deltaTime. From 3000, hunger empties after about 900 units and thirst
            // after 600.
            Hunger.BaseChangeSpeed = 3.33f;
            Thirst.BaseChangeSpeed = 5;
        }

        private void InitializeUpgradableStats()
        {
            UpgradableStats = new Dictionary<string, PlayerStatUpgradable>();

            UpgradableStats["Strength"] = new PlayerStatUpgradable();
            Strength = UpgradableStats["Strength"];
            Strength.Initialize("Strength", "stat-strength", 0, 100);
            // AddPoints and the progress methods read these thresholds, not the MaxValue passed to
            // Initialize.
            Strength.AddLevels(new List<float>() { 100f, 250f, 450f, 750f, 1200f });
            Strength.StatIcon = "stat-strength";

            UpgradableStats["Agility"] = new PlayerStatUpgradable();
            Agility = UpgradableStats["Agility"];
            Agility.Initialize("Agility", "stat-agility", 0, 50);
            Agility.AddLevels(new List<float>() { 50f, 150f, 300f, 500f, 1000f });
            Agility.StatIcon = "stat-agility";

            UpgradableStats["Luck"] = new PlayerStatUpgradable();
            Luck = UpgradableStats["Luck"];
            Luck.Initialize("Luck", "stat-luck", 0, 50);
            Luck.AddLevels(new List<float>() { 50f, 150f, 300f, 500f, 1000f });
            Luck.StatIcon = "stat-luck";
            
            UpgradableStats["Medical"] = new PlayerStatUpgradable();
            Medical = UpgradableStats["Medical"];
            Medical.Initialize("Medical", "stat-medical", 0, 100);
            Medical.AddLevels(new List<float>() { 100f, 250f, 450f, 750f, 1200f });
            Medical.StatIcon = "stat-medical";

            UpgradableStats["Craft"] = new PlayerStatUpgradable();
            Craft = UpgradableStats["Craft"];
            Craft.Initialize("Craft", "stat-craft", 0, 100);
            Craft.AddLevels(new List<float>() { 100f, 250f, 450f, 750f, 1200f });
            Craft.StatIcon = "stat-craft";
            
            UpgradableStats["Electronics"] = new PlayerStatUpgradable();
            Electronics = UpgradableStats["Electronics"];
            Electronics.Initialize("Craft", "stat-electronics", 0, 100);
            Electronics.AddLevels(new List<float>() { 100f, 250f, 450f, 750f, 1200f });
            Electronics.StatIcon = "stat-electronics";
            
            UpgradableStats["Mechanics"] = new PlayerStatUpgradable();
            Mechanics = UpgradableStats["Mechanics"];
            Mechanics.Initialize("Craft", "stat-mechanics", 0, 100);
            Mechanics.AddLevels(new List<float>() { 100f, 250f, 450f, 750f, 1200f });
            Mechanics.StatIcon = "stat-mechanics";
            
            UpgradableStats["Farming"] = new PlayerStatUpgradable();
            Farming = UpgradableStats["Farming"];
            Farming.Initialize("Craft", "stat-farming", 0, 100);
            Farming.AddLevels(new List<float>() { 100f, 250f, 450f, 750f, 1200f });
            Farming.StatIcon = "stat-farming";
        }

        /// <summary>
        /// Upgradable stats stay at 0 points here until LoadDefaultSkillsData runs.
        /// </summary>
        private void WriteDefaults() 
        {
            Stats["Hunger"].CurrentValue = 3000;
            Stats["Thirst"].CurrentValue = 3000;
            Stats["Health"].CurrentValue = 100;
            Stats["Comfort"].CurrentValue = 0;
            Stats["Sprint"].CurrentValue = 100;
            Stats["O2Level"].CurrentValue = 100;
        }

        public void ItemUsed(ItemConsumable item)
        {
			// Each effect is clamped to its stat's range, and the bound flags are discarded.
			Stats["Hunger"].UpdateStat(item.HungerEffect);
			Stats["Thirst"].UpdateStat(item.ThirstEffect);
			Stats["Health"].UpdateStat(item.HealthEffect);
			Stats["Comfort"].UpdateStat(item.ComfortEffect);

            if (item.HealthEffect > 0)
            {
                // Medical gains 5% of any positive healing. Example: HealthEffect 20 adds 1 point.
                UpgradableStats["Medical"].AddPoints(item.HealthEffect * 0.05f);
            }
         }

        /// <summary>
        /// Only points are set here; CurrentLevel keeps its value.
        /// </summary>
        public void LoadDefaultSkillsData()
        {
            UpgradableStats["Strength"].CurrentValue = 12;
            UpgradableStats["Agility"].CurrentValue = 8;
            UpgradableStats["Luck"].CurrentValue = 14;

            UpgradableStats["Medical"].CurrentValue = 5;
            UpgradableStats["Craft"].CurrentValue = 11;
            UpgradableStats["Electronics"].CurrentValue = 3;
            UpgradableStats["Mechanics"].CurrentValue = 7;
            UpgradableStats["Farming"].CurrentValue = 10;
        }
        
        public void UpdateMainPlayerStats(float deltaTime)
        {
            Hunger.UpdateStatTimed(deltaTime);
            Thirst.UpdateStatTimed(deltaTime);

            if (_character.IsUnderWater)
            {
                // Oxygen drains at 4 per unit underwater and refills at 8 on the surface. A refill
                // tick can overshoot 100 until the next tick sets it to 100. Example: 98 + 0.5 × 8
                // = 102, then 100.
                if (O2Level.CurrentValue > 0) 
                {
                    O2Level.CurrentValue -= deltaTime * 4;
                }
                else
                {
                    O2Level.CurrentValue = 0;
                }
            }
            else if (O2Level.CurrentValue < 100)
            {
                O2Level.CurrentValue += deltaTime * 8;
            }
            else
            {
                O2Level.CurrentValue = 100;
            }

            bool statWasChanged = false;

            // Each exhausted stat removes 20% of max health per 60 units, which is 1/3 per unit at
            // max 100. Having no oxygen removes about 6.67 per unit. All three drains stack in the
            // same tick.
            if (Hunger.CurrentValue <= 0)
            {
                Health.CurrentValue -= deltaTime * Health.MaxValue * 0.2f / 60;
                statWasChanged = true;
            }
            
            if (Thirst.CurrentValue <= 0)
            {
                Health.CurrentValue -= deltaTime * Health.MaxValue * 0.2f / 60;
                statWasChanged = true;
            }

            if (O2Level.CurrentValue <= 0)
            {
                Health.CurrentValue -= deltaTime * Health.MaxValue * 4f / 60;
                statWasChanged = true;
            }

            if (Health.CurrentValue <= 0)
            {
                // This is called on every tick while health stays at or below zero.
                _character.ProcessDeath();
            }
            else
            {
                // Regeneration needs a tick with no drain, health below 50, and a living
                // character.
                if (statWasChanged == false && Health.CurrentValue < 50 && !_character.IsDead)
                {
                    // The cap is at most 10 + 40 = 50. With default skills, Strength 12/1200 gives
                    // 0.1 and Medical 5/1200 gives about 0.17, so health regrows only below about
                    // 0.27.
                    float healthRegenCap = Strength.GetProgressToMax() * 10f + Medical.GetProgressToMax() * 40f;

                    if (Health.CurrentValue < healthRegenCap)
                    {
                        Health.CurrentValue += deltaTime * (2 + 8 * Medical.GetProgressToMax());
                    }
                }
            }
        }
    }

}

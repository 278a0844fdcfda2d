using System.Collections.Generic;

namespace Assets.Scripts.Models.Items
{
	/// <summary>
	/// Base of items used up on use: their effects change the player's stats, and LeaveAfterUse
	/// names the items given back (such as an empty can).
	/// </summary>
	public class ItemConsumable : ItemBase
	{
		public float HealthEffect;
		public float HungerEffect;
		public float ThirstEffect;
		public float EnergyEffect;
		public float ComfortEffect;
		public Dictionary<string, int> LeaveAfterUse;

		public ItemConsumable() : base(null)
		{
			IsConsumable = true;
		}
	}
}

using System.Linq;
using Assets.Scripts.Models.PlayerStats;
using Assets.Scripts.UI.HUD;

namespace Assets.Scripts.UI.IngameMenuPanels
{
	/// <summary>
	/// Player's stats panel: a bar with value for each changing stat and the level of each skill,
	/// refreshed while the panel is shown.
	/// </summary>
	public class UiCharacterStatsPanel : UIView
	{
		public UiProgressBarController HealthBar;
		public UiProgressBarController HungerBar;
		public UiProgressBarController ThirstBar;
		public UiProgressBarController ComfortBar;
		public UILabel SkillsLabel;

		private void Update()
		{
			var stats = GameManager.LevelManager.Player.PlayerStatsManager;
			ShowStat(HealthBar, stats.Health);
			ShowStat(HungerBar, stats.Hunger);
			ShowStat(ThirstBar, stats.Thirst);
			ShowStat(ComfortBar, stats.Comfort);

			// One line per skill, e.g. "Strength: 2"; levels are shown counting from 1.
			SkillsLabel.text = string.Join("\n", stats.UpgradableStats.Values
				.Select(skill => Localization.Get(skill.StatNameLocalized) + ": " + (skill.CurrentLevel + 1)));
		}

		private static void ShowStat(UiProgressBarController bar, PlayerStatBase stat)
		{
			PlayerMainHUD.ShowStat(bar, stat);
			bar.TextLabel.text = Localization.Get(stat.StatNameLocalized) + " " + (int)stat.CurrentValue + "/" + (int)stat.MaxValue;
		}
	}
}

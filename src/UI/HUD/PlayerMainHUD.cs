using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models;
using Assets.Scripts.Models.PlayerItems.ItemControllers;
using Assets.Scripts.Models.PlayerStats;
using Assets.Scripts.UI.InventoryControllers;
using UnityEngine;

namespace Assets.Scripts.UI.HUD
{
	/// <summary>
	/// The player's on-screen controls: action and panel buttons bound to the player, quick slots,
	/// hint and log texts, damage flash, markers, stat bars and the construction controls, with a
	/// set of controls per HUD mode.
	/// </summary>
	public class PlayerMainHUD : MonoBehaviour
	{
		public QuickslotsPanel QuickSlotsPanel;
		public UiActionButtons ActionButtons;
		public UiFishingWidget FishingWidget;

		public UILabel CenterInfoLabel;
		public UILabel LogLabel;
		public UISprite DamageEffect;
		public GameObject NoConstructionMarker;
		public GameObject WorkbenchMarker;

		public GameObject InventoryButton;
		public GameObject StatsPanelButton;
		public GameObject StatsButton;
		public GameObject MapButton;

		// Stat bars, shown or hidden by the stats button.
		public GameObject StatsView;
		public UiProgressBarController HealthBar;
		public UiProgressBarController HungerBar;
		public UiProgressBarController ThirstBar;
		public UiProgressBarController O2Bar;

		// Construction mode controls; each type button is named after the CurrentConstructionType
		// it selects.
		public GameObject ConstructionPanel;
		public GameObject RotateButton;
		public List<GameObject> ConstructionTypeButtons = new List<GameObject>();

		public MainHudMode CurrentMode { get; private set; }

		// Seconds a log text stays, and seconds the damage flash takes to fade.
		private const float LOG_SHOW_TIME = 3f;
		private const float DAMAGE_EFFECT_TIME = 1f;

		private PlayerViewController _player;
		private MainHudMode _previousMode;
		private float _logTimer;

		/// <summary>
		/// Needs the level's player: the buttons call its handlers.
		/// </summary>
		public void Init(GameManager gameManager)
		{
			_player = gameManager.LevelManager.Player;

			// A short press of the use button is a use click, a long one grabs; the player tells
			// the two apart, so the button reports presses only.
			UIEventListener.Get(ActionButtons.UseButton.gameObject).onPress = _player.UseButtonPressed;
			UIEventListener.Get(ActionButtons.SprintButton).onPress = _player.SprintButtonPressed;
			UIEventListener.Get(ActionButtons.AttackButton).onClick = _player.AttackButtonClicked;
			UIEventListener.Get(ActionButtons.ReloadButton).onClick = _player.ReloadButtonClicked;
			UIEventListener.Get(ActionButtons.JumpButton).onClick = _player.JumpButtonClicked;
			UIEventListener.Get(InventoryButton).onClick = _player.InventoryButtonClicked;
			UIEventListener.Get(StatsPanelButton).onClick = _player.StatsPanelButtonClicked;
			UIEventListener.Get(StatsButton).onClick = _player.StatsButtonClicked;
			UIEventListener.Get(MapButton).onClick = _player.MapButtonClicked;

			UIEventListener.Get(RotateButton).onClick = RotateButtonClicked;
			foreach (var button in ConstructionTypeButtons)
			{
				UIEventListener.Get(button).onClick = ConstructionTypeButtonClicked;
			}

			ActionButtons.UseButton.FillSprite.fillAmount = 0;
			DamageEffect.alpha = 0;
			SwitchHudMode(MainHudMode.Simple);
		}

		public void SetCenterInfoText(string text)
		{
			CenterInfoLabel.text = text;
		}

		public void ShowLogText(string text)
		{
			LogLabel.text = text;
			_logTimer = LOG_SHOW_TIME;
		}

		public void ShowDamageEffect()
		{
			DamageEffect.alpha = 1;
		}

		/// <summary>
		/// Switching to the mode already set keeps the remembered previous mode.
		/// </summary>
		public void SwitchHudMode(MainHudMode mode)
		{
			if (mode != CurrentMode)
			{
				_previousMode = CurrentMode;
				CurrentMode = mode;
			}

			ActionButtons.gameObject.SetActive(CurrentMode != MainHudMode.Inventory);
			ActionButtons.AttackButton.SetActive(CurrentMode != MainHudMode.Car);
			ActionButtons.ReloadButton.SetActive(CurrentMode == MainHudMode.Weapon);
			ConstructionPanel.SetActive(CurrentMode == MainHudMode.Construction);
		}

		public void SwitchToPreviousHudMode()
		{
			SwitchHudMode(_previousMode);
		}

		public void ToggleView()
		{
			StatsView.SetActive(!StatsView.activeSelf);
		}

		public void EnableNoConstructionMarker(bool enable)
		{
			NoConstructionMarker.SetActive(enable);
		}

		public void EnableWorkbenchMarker(bool enable)
		{
			WorkbenchMarker.SetActive(enable);
		}

		/// <summary>
		/// Only a chosen construction type has a template to rotate; Repair mode has none.
		/// </summary>
		private void RotateButtonClicked(GameObject go)
		{
			var constructionController = (ConstructionItemController)_player.PlayerEquipmentController.GetCurrentItemController();
			if (constructionController.GetCurrentConstructionItem() != null)
				_player.PlayerEquipmentController.RotateClicked();
		}

		private void ConstructionTypeButtonClicked(GameObject go)
		{
			var constructionController = (ConstructionItemController)_player.PlayerEquipmentController.GetCurrentItemController();
			constructionController.SetCurrentConstructionType((CurrentConstructionType)Enum.Parse(typeof(CurrentConstructionType), go.name));
		}

		private void Update()
		{
			if (_logTimer > 0)
			{
				_logTimer -= Time.deltaTime;
				if (_logTimer <= 0)
				{
					LogLabel.text = string.Empty;
				}
			}

			if (DamageEffect.alpha > 0)
			{
				DamageEffect.alpha = Mathf.Max(0, DamageEffect.alpha - Time.deltaTime / DAMAGE_EFFECT_TIME);
			}

			if (StatsView.activeSelf)
			{
				var stats = _player.PlayerStatsManager;
				ShowStat(HealthBar, stats.Health);
				ShowStat(HungerBar, stats.Hunger);
				ShowStat(ThirstBar, stats.Thirst);
				ShowStat(O2Bar, stats.O2Level);
			}
		}

		public static void ShowStat(UiProgressBarController bar, PlayerStatBase stat)
		{
			bar.SetFillAmount((stat.CurrentValue - stat.MinValue) / (stat.MaxValue - stat.MinValue));
		}
	}
}

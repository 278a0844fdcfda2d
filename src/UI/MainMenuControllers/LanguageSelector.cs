/*
 * Shows the flag of the current language. A click advances the settings to the next language and
 * updates the flag. Sprite names come from a fixed language-to-flag map, which Initialize builds
 * before it reads the current language.
 */
using Assets.Scripts.Controllers;
using System.Collections.Generic;

namespace Assets.Scripts.UI.MainMenuControllers
{
	using UnityEngine;

	public class LanguageSelector : MonoBehaviour
	{
		public UISprite FlagSprite;

		private GameManager _gameManager;
		private Dictionary<string, string> _langToFlag = null;

		public void Initialize(GameManager gameManager)
		{
			_gameManager = gameManager;
			InitializeSprites();

			GetLanguageFromSettings();

		}
		private void GetLanguageFromSettings()
		{
			// The language name from settings must be one of the map's keys, since the Dictionary
			// indexer throws KeyNotFoundException otherwise.
			FlagSprite.spriteName =
				_langToFlag[_gameManager.DataManager.SettingsManager.GetCurrentLanguage()];
		}

		/// <summary>
		/// NGUI sends OnClick when this object's collider is clicked.
		/// </summary>
		private void OnClick()
		{
			var newLanguage = _gameManager.DataManager.SettingsManager.SetNextLanguage();

			FlagSprite.spriteName = _langToFlag[newLanguage];
		}


		private void InitializeSprites()
		{
			_langToFlag = new Dictionary<string, string>();
			_langToFlag["English"] = "Flag_UsEng";
			_langToFlag["Russian"] = "Flag_Russia";
			_langToFlag["Italian"] = "Flag_Italy";
			_langToFlag["German"] = "Flag_Germany";
			_langToFlag["French"] = "Flag_France";
			_langToFlag["Spanish"] = "Flag_Spain";
			_langToFlag["Portuguese"] = "Flag_Portugal";
			_langToFlag["Turkish"] = "Flag_Turkey";
			_langToFlag["Polish"] = "Flag_Poland";
		}

	}

    }

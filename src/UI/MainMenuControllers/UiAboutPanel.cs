/*
 * About panel whose back button shows the main menu panel and hides this one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.UI.MainMenuControllers
{
	public class UiAboutPanel : UiMenuPanel
	{
		public UiMenuButton BackButton;

		private void Start()
		{
			Init();
		}

		public override void Init(Dictionary<string, object> param = null)
		{
			base.Init(param);

			// Assigning with "=" replaces any earlier handler, so calling Init again does not
			// stack click handlers.
			UIEventListener.Get(BackButton.gameObject).onClick = BackButtonClicked;
		}

		private void BackButtonClicked(GameObject go)
		{
			ShowPanel("MainMenuPanel");
			Hide();
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.UI.MainMenuControllers
{
	/// <summary>
	/// Message box: shows the localized "text" parameter until the OK button closes it.
	/// </summary>
	public class UiWarningDialogPanel : UiMenuPanel
	{
		public UILabel TextLabel;
		public UiMenuButton OkButton;

		public override void Init(Dictionary<string, object> param = null)
		{
			base.Init(param);

			TextLabel.text = Localization.Get((string)param["text"]);
			UIEventListener.Get(OkButton.gameObject).onClick = OkButtonClicked;
		}

		private void OkButtonClicked(GameObject go)
		{
			Hide();
		}
	}
}

using System.Collections.Generic;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.UI.MainMenuControllers
{
	/// <summary>
	/// Base of the menu panels. ShowPanel opens a panel by its prefab name, made under the UI root
	/// the first time and shown again afterwards.
	/// </summary>
	public class UiMenuPanel : MonoBehaviour
	{
		private static readonly Dictionary<string, UiMenuPanel> Panels = new Dictionary<string, UiMenuPanel>();

		public static UiMenuPanel ShowPanel(string panelName)
		{
			UiMenuPanel panel;
			// A destroyed panel compares equal to null and is made again.
			if (!Panels.TryGetValue(panelName, out panel) || panel == null)
			{
				panel = GameResourcesManager.AddChildFromReference(UIRoot.list[0].gameObject, panelName).GetComponent<UiMenuPanel>();
				Panels[panelName] = panel;
			}

			panel.gameObject.SetActive(true);
			return panel;
		}

		/// <summary>
		/// Set-up of a shown panel; panels with parameters or buttons override it.
		/// </summary>
		public virtual void Init(Dictionary<string, object> param = null)
		{
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}

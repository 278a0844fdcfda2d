using UnityEngine;

namespace Assets.Scripts.UI.MainMenuControllers
{
	/// <summary>
	/// A menu panel's button; its panel binds the click through UIEventListener.
	/// </summary>
	public class UiMenuButton : MonoBehaviour
	{
	}
}

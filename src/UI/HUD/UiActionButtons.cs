using UnityEngine;

namespace Assets.Scripts.UI.HUD
{
	/// <summary>
	/// The HUD's action buttons. The use button's fill shows how long it has been held.
	/// </summary>
	public class UiActionButtons : MonoBehaviour
	{
		public UiProgressBarController UseButton;
		public GameObject AttackButton;
		public GameObject ReloadButton;
		public GameObject JumpButton;
		public GameObject SprintButton;
	}
}

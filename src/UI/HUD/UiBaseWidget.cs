using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.UI.HUD
{
	/// <summary>
	/// Base of the small UI widgets: Initialize runs the widget's own set-up; Enable and Disable
	/// show and hide the widget's object.
	/// </summary>
	public class UiBaseWidget : MonoBehaviour
	{
		public void Initialize(GameManager gameManager)
		{
			OnInitialize();
		}

		protected virtual void OnInitialize()
		{
		}

		public void Enable()
		{
			gameObject.SetActive(true);
		}

		public void Disable()
		{
			gameObject.SetActive(false);
		}
	}
}

using System.Collections.Generic;
using Assets.Scripts.Controllers;
using UnityEngine;

namespace Assets.Scripts.UI
{
	/// <summary>
	/// Base of the in-game panels: Show activates the view's object with its parameters, Hide
	/// deactivates it. The flags tell the display manager how the view shares the screen.
	/// </summary>
	public class UIView : MonoBehaviour
	{
		public bool Hideable;
		public bool CenterSideSingle;
		public bool LeftSideSingle;

		public GameManager GameManager { get; private set; }
		public bool IsShowing { get; protected set; }
		public Dictionary<string, object> ShowParams { get; private set; }

		/// <summary>
		/// A view whose object is already active (its prefab is saved active) counts as showing.
		/// </summary>
		public virtual void Init(GameManager gameManager)
		{
			GameManager = gameManager;
			IsShowing = gameObject.activeSelf;
		}

		public virtual bool Show(Dictionary<string, object> showParams)
		{
			ShowParams = showParams ?? new Dictionary<string, object>();
			gameObject.SetActive(true);
			IsShowing = true;
			return true;
		}

		public bool Show()
		{
			return Show(null);
		}

		public virtual void Hide()
		{
			gameObject.SetActive(false);
			IsShowing = false;
		}
	}
}

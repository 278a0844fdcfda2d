/*
 * Covers the screen with a loading background, content and a progress bar. Show makes it visible
 * and turns on the background collider. After a level loads, the content and bar are hidden and
 * the background fades out over two seconds, after a one-second wait, and is then disabled.
 * Calling Show during the fade stops it and restores full opacity.
 */
using System.Collections;
using Assets.Scripts.Controllers;
using Assets.Scripts.UI.HUD;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.UI
{
	public class LoaderScreen : MonoBehaviour
	{
		public UISprite LoaderBackground;
		public BoxCollider LoaderBackgroundCollider;
		public GameObject LoaderContent;
		public UILabel PlayerIdText;
		public UiProgressBarController LoadingBar;

		public bool IsEnabled { get; private set; }

		// Coroutine stuff.
		private Coroutine _fadeCoroutine;

		public void Initialize()
		{
			LoaderBackground.enabled = false;
			LoaderContent.SetActive(false);
			IsEnabled = false;
		}

		public void Show()
		{
			LoadingBar.Disable();
			if (_fadeCoroutine != null)
			{
				StopCoroutine(_fadeCoroutine);
				LoaderBackground.color = new Color(LoaderBackground.color.r, LoaderBackground.color.g,
					LoaderBackground.color.b, 1f);

				_fadeCoroutine = null;
			}

			LoaderBackground.enabled = true;
			LoaderBackgroundCollider.enabled = true;
			LoaderContent.SetActive(true);
			IsEnabled = true;
		}

		public void SetProgressBarFillAmount(float fillAmount)
		{
			LoadingBar.SetFillAmount(fillAmount);
		}

		public void SetProgressBarFillAmount(float fillAmount, string textToShow)
		{
			LoadingBar.SetFillAmount(fillAmount, textToShow);
		}

		#region Fade Stuff.
		private void OnLevelWasLoaded(int level)
		{
			// Unity sends OnLevelWasLoaded after each scene load. The coroutine handle is kept so
			// that Show can stop the fade.
			_fadeCoroutine = StartCoroutine(FadeBackground());

			LoaderContent.SetActive(false);
			LoadingBar.Disable();
		}

		private IEnumerator FadeBackground()
		{
			yield return new WaitForSeconds(1);

			float fadeTimeMax = 2f;
			// Alpha is fadeTime / 2, so it falls from 1 toward 0 as each frame's time is
			// subtracted, e.g. 0.5 when 1 second remains.
			for (float fadeTime = fadeTimeMax; fadeTime > 0; fadeTime -= Time.deltaTime)
			{
				LoaderBackground.color = new Color(LoaderBackground.color.r, LoaderBackground.color.g,
					LoaderBackground.color.b, fadeTime / fadeTimeMax);

				yield return new WaitForEndOfFrame();
			}

			LoaderBackground.enabled = false;
			LoaderBackgroundCollider.enabled = false;
			// Alpha is reset to 1 so that the next Show starts fully opaque.
			LoaderBackground.color = new Color(LoaderBackground.color.r, LoaderBackground.color.g,
				LoaderBackground.color.b, 1f);
			IsEnabled = false;

			_fadeCoroutine = null;
		}
		#endregion
	}
}

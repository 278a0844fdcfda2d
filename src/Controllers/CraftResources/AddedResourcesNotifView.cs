/*
 * Shows a short notice that resources were added. Init fills the icon, the localized name and a
 * "+N " amount, then starts a coroutine that slides the widget down, fades it out and sets
 * Finished when done.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.Controllers.CraftResources
{
    public class AddedResourcesNotifView : MonoBehaviour 
    {
        public UIWidget MainWidget;
        public UISprite IconSprite;
        public UILabel NameLabel;
        public UILabel AmountLabel;

        private Coroutine _showCoroutine;

        /// <summary>
        /// Becomes true once the animation ends, with the widget fully transparent.
        /// </summary>
        public bool Finished { get; set; }

        public void Init(ItemBase itemAdded, int amountAdded)
        {
            IconSprite.spriteName = itemAdded.Icon;
            NameLabel.text = Localization.Get(itemAdded.LocalizedName);
            AmountLabel.text = "+" + amountAdded.ToString() + " ";

            StartCoroutine(this.ShowCoroutine());
        }

        private IEnumerator ShowCoroutine()
        {
            Transform widgetTransform = MainWidget.transform;
            MainWidget.alpha = 1;
            // Starting from a fresh vector pins the widget's local x and z to zero; only y moves.
            Vector3 currPosition = new Vector3();
            float fadeTime = 0;
            // Three phases of about 0.5 s, 0.5 s and 1 s move y from 0 to -25, from -25 to -50 and
            // from -50 to -100. For example, at fadeTime 0.25 in this first loop, y is -12.5.
            // Alpha drops from 1 to 0 only in the last phase.
            while (fadeTime < 0.5f)
            {
                fadeTime += Time.deltaTime;
                currPosition.y = -fadeTime*50;
                widgetTransform.localPosition = currPosition;
                yield return new WaitForEndOfFrame();
            }

            while (fadeTime > 0)
            {
                fadeTime -= Time.deltaTime;
                currPosition.y = -25 - (0.5f - fadeTime) * 50;
                widgetTransform.localPosition = currPosition;
                yield return new WaitForEndOfFrame();
            }

            fadeTime = 1f;
            while (fadeTime > 0)
            {
                fadeTime -= Time.deltaTime;
                currPosition.y = -50 - (1 - fadeTime) * 50;
                widgetTransform.localPosition = currPosition;
                MainWidget.alpha = fadeTime;
                yield return new WaitForEndOfFrame();
            }

            MainWidget.alpha = 0;
            this.Finished = true;
        }

        void OnDestroy()
        {
            if (_showCoroutine != null)
            {
                StopCoroutine(ShowCoroutine());
            }
        }
    }
}

using UnityEngine;

namespace Assets.Scripts.UI.HUD
{
    /// <summary>
    /// HUD bar showing how near the fish is to the line: the fish sprite slides from NearPosX
    /// (at the line) to FarPosX (3 units away or more).
    /// </summary>
    public class UiFishingWidget : UiBaseWidget
    {
        public UISprite FishSprite;
        public float NearPosX;
        public float FarPosX;

        /// <summary>
        /// pos is the squared distance over 9 (1 is 3 units), clamped to 0..1 by the lerp; a negative
        /// pos hides the fish.
        /// </summary>
        public void SetSpritePos(float pos)
        {
            if (pos < 0)
            {
                FishSprite.enabled = false;
                return;
            }
            FishSprite.enabled = true;
            Vector3 spritePos = FishSprite.transform.localPosition;
            spritePos.x = Mathf.Lerp(NearPosX, FarPosX, pos);
            FishSprite.transform.localPosition = spritePos;
        }
    }
}

// Small working replacement of the NGUI plug-in: UISprite (a widget showing a named atlas sprite).
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] private string mSpriteName;
    [SerializeField] private float mFillAmount = 1f;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    /// <summary>Shown part of a filled sprite, kept within 0..1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

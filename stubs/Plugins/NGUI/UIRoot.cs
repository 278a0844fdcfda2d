// Small working replacement of the NGUI plug-in: UIRoot (top of a UI tree; live roots and pixel scaling).
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    private const int MinimumHeight = 320;
    private const int MaximumHeight = 1536;

    /// <summary>The enabled roots, in the order they were enabled.</summary>
    public static List<UIRoot> list = new List<UIRoot>();

    /// <summary>
    /// UI units per screen pixel, as NGUI's flexible scaling gives it: 1 while the screen height is
    /// within 320..1536, clamped to those heights outside.
    /// </summary>
    public float pixelSizeAdjustment
    {
        get
        {
            int height = Mathf.Max(2, Screen.height);
            return Mathf.Clamp(height, MinimumHeight, MaximumHeight) / height;
        }
    }

    private void OnEnable()
    {
        list.RemoveAll(root => root == null);
        list.Add(this);
    }

    private void OnDisable()
    {
        list.Remove(this);
    }
}

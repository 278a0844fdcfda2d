// Small working replacement of the NGUI plug-in: UIRoot (top of a UI tree; live roots and pixel scaling).
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible, Constrained }

    /// <summary>The enabled roots, in the order they were enabled.</summary>
    public static List<UIRoot> list = new List<UIRoot>();

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;

    /// <summary>
    /// UI units per screen pixel: Constrained maps the screen to manualHeight units; Flexible is 1
    /// while the screen height is within minimumHeight..maximumHeight and clamps to them outside.
    /// </summary>
    public float pixelSizeAdjustment
    {
        get
        {
            int height = Mathf.Max(2, Screen.height);
            if (scalingStyle == Scaling.Constrained)
            {
                return (float)manualHeight / height;
            }
            return (float)Mathf.Clamp(height, minimumHeight, maximumHeight) / height;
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

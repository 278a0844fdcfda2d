// Small working replacement of the NGUI plug-in: UIScrollBar (a scroll bar whose thumb position is a 0..1 value).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    [SerializeField] private float mValue = 1f;

    /// <summary>Position of the thumb, kept within 0..1.</summary>
    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

// Small working replacement of the NGUI plug-in: UIGrid (lays its active children out in cells).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    /// <summary>Cells in a row before a new row starts; 0 is no limit.</summary>
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    /// <summary>
    /// Puts the active children in cells from the top left, filling rows to the right and then
    /// downwards, in child order. Each child keeps its z.
    /// </summary>
    public void Reposition()
    {
        int x = 0;
        int y = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            // Rows go down: y is negative (0f - ... keeps the first row at +0, not -0).
            child.localPosition = new Vector3(cellWidth * x, 0f - cellHeight * y, child.localPosition.z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

// Small working replacement of the NGUI plug-in: NGUITools (child creation helpers).
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of the prefab under the parent, at local zero with unit scale, on the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab, parent.transform);
        Transform t = go.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }
}

// Small working replacement of the NGUI plug-in: UIEventListener (turns NGUI's event messages into delegates).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public delegate void BoolDelegate(GameObject go, bool state);

    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public delegate void ObjectDelegate(GameObject go, GameObject obj);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public BoolDelegate onSelect;
    public VoidDelegate onDragStart;
    public VectorDelegate onDrag;
    public VoidDelegate onDragEnd;
    public ObjectDelegate onDrop;

    /// <summary>The object's listener, added if it has none yet.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    private void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    private void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    private void OnHover(bool isOver)
    {
        if (onHover != null) onHover(gameObject, isOver);
    }

    private void OnSelect(bool selected)
    {
        if (onSelect != null) onSelect(gameObject, selected);
    }

    private void OnDragStart()
    {
        if (onDragStart != null) onDragStart(gameObject);
    }

    private void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }

    private void OnDragEnd()
    {
        if (onDragEnd != null) onDragEnd(gameObject);
    }

    private void OnDrop(GameObject dragged)
    {
        if (onDrop != null) onDrop(gameObject, dragged);
    }
}

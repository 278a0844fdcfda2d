// Plain stand-in for the Unity engine: Component and Behaviour (the parts of a GameObject).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] GameObject _gameObject;

        internal void Attach(GameObject go) => _gameObject = go;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject?.transform;
        public bool CompareTag(string t) => _gameObject.tag == t;

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => _gameObject.GetComponent(type);
        public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => _gameObject.GetComponentsInChildren<T>();

        public void SendMessage(string methodName, object value) => _gameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        internal virtual void OnRemoved() { }

        internal void DestroyNow(bool detach)
        {
            if (_destroyed) return;
            if (this is MonoBehaviour mb) mb.Destroying();
            OnRemoved();
            if (detach) _gameObject.Components.Remove(this);
            _destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
    }
}

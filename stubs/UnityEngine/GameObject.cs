// Plain stand-in for the Unity engine: GameObject (components, activation, tags, Find, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelfField = true;
        /// <summary>Set on a prefab template (a loaded asset): it and its children are never active in the scene.</summary>
        internal bool _isAsset;
        bool _lastActive;

        /// <summary>
        /// Any string can be set as the tag here, whereas Unity rejects a tag that is not defined
        /// in the project's tag list and reports an error.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            _isAsset = asset;
            transform = new Transform();
            transform.Attach(this);
            Components.Add(transform);
            Scene.Objects.Add(this);
            _lastActive = activeInHierarchy;
        }

        public bool activeSelf => ActiveSelfField;
        public bool activeInHierarchy => ActiveSelfField && !_isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>Active when only activeSelf flags count (used for prefab templates too).</summary>
        internal bool ActiveInTree => ActiveSelfField && (transform.parent == null || transform.parent.gameObject.ActiveInTree);

        public void SetActive(bool value)
        {
            if (ActiveSelfField == value) return;
            ActiveSelfField = value;
            RefreshActive();
        }

        /// <summary>Sends Awake/OnEnable/OnDisable to this object and its children whose active state changed.</summary>
        internal void RefreshActive()
        {
            if (_destroyed) return;
            bool now = activeInHierarchy;
            if (now != _lastActive)
            {
                _lastActive = now;
                foreach (var c in Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || c._destroyed) continue;
                    if (now) mb.Activated(); else mb.Deactivated();
                }
            }
            foreach (var child in transform.Children.ToArray()) child.gameObject.RefreshActive();
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var c = AddComponentRaw(type);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Activated();
            return c;
        }
        internal Component AddComponentRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            Components.Add(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => Components.FirstOrDefault(c => type.IsInstanceOfType(c));
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.ActiveInTree) return;
            foreach (var c in go.Components) if (c is T t) list.Add(t);
            foreach (var child in go.transform.Children) Collect(child.gameObject, list, includeInactive);
        }

        // ---- messages ----
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var c in Components.ToArray())
                    if (c is MonoBehaviour mb && !mb._destroyed)
                        received |= Messages.Send(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split('/');
            foreach (var go in Scene.Objects.ToArray())
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                if (go.transform.parent != null) continue;
                var t = go.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal void DestroyNow()
        {
            if (_destroyed) return;
            foreach (var child in transform.Children.ToArray()) child.gameObject.DestroyNow();
            foreach (var c in Components.ToArray()) if (!(c is Transform)) c.DestroyNow(false);
            transform.SetParentRaw(null);
            Components.Clear();
            transform._destroyed = true;
            _destroyed = true;
            Scene.Objects.Remove(this);
        }
    }

    /// <summary>Finds and calls MonoBehaviour messages by name (public or private, inherited too), cached per type.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> Cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            if (Cache.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
                        && !list.Any(o => o.GetParameters().Length == m.GetParameters().Length)));
            return Cache[(type, name)] = list.ToArray();
        }

        /// <summary>Calls the method whose one parameter takes the value, or else the one without parameters.</summary>
        internal static bool Send(MonoBehaviour target, string name, object value)
        {
            var methods = Find(target.GetType(), name);
            var none = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            var one = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            if (one != null && (value != null || none == null)) { Invoke(target, one, new[] { value }); return true; }
            if (none != null) { Invoke(target, none, null); return true; }
            return false;
        }

        internal static object Call(MonoBehaviour target, string name)
        {
            var m = Find(target.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return m == null ? null : Invoke(target, m, null);
        }

        /// <summary>As in Unity, an exception in a message is logged and the frame goes on.</summary>
        static object Invoke(MonoBehaviour target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }
    }
}

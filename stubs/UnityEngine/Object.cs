// Plain stand-in for the Unity engine: UnityEngine.Object (null semantics of destroyed objects, Instantiate, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int _nextId;
        [NonSerialized] readonly int _id = ++_nextId;
        [NonSerialized] string _name = "";
        [NonSerialized] internal bool _destroyed;

        public string name
        {
            get => this is Component c ? c.gameObject._name : _name;
            set { if (this is Component c) c.gameObject._name = value; else _name = value; }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => _id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && _destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        // ---- Destroy ----
        /// <summary>At the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Scene.PendingDestroys.Add(obj);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.DestroyNow(true);
            else obj._destroyed = true;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new List<T>();
            foreach (var go in Scene.Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) result.Add(g);
                foreach (var c in go.Components) if (c is T t) result.Add(t);
            }
            return result.ToArray();
        }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, null);
        /// <summary>Under the parent, keeping the original's local pose.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, position, rotation);

        /// <summary>
        /// Deep copy of the original's hierarchy (all child objects and their components). Fields are copied
        /// the way Unity serializes them: public or [SerializeField] fields and auto-property backing fields
        /// (engine components: all their state). References to objects inside the copied hierarchy point
        /// to the copies; arrays and lists are new; [Serializable] plain classes are copied, other classes shared.
        /// Awake/OnEnable run after the whole copy is built and placed.
        /// </summary>
        static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only a GameObject can be cloned here. Unity also instantiates a component, copying
            // its whole GameObject and returning the matching component, and other objects such as
            // a ScriptableObject; all of these throw here.
            var srcRoot = original as GameObject ?? throw new ArgumentException("Cannot instantiate " + original.GetType().Name);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copyRoot = CopyHierarchy(srcRoot, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component src && !(src is Transform))
                    CopyFields(src, pair.Value, src.GetType(), map, 0);
            copyRoot.name = srcRoot.name + "(Clone)";
            var t = copyRoot.transform;
            if (parent != null) t.SetParent(parent, false);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            copyRoot._isAsset = false;
            copyRoot.RefreshActive();
            return copyRoot;
        }

        static GameObject CopyHierarchy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true); // an asset: no messages until the copy is complete and placed
            go.tag = src.tag;
            go.layer = src.layer;
            go.ActiveSelfField = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.Components)
                if (!(c is Transform)) map[c] = go.AddComponentRaw(c.GetType());
            foreach (var child in src.transform.Children.ToArray())
            {
                var cc = CopyHierarchy(child.gameObject, map);
                cc.transform.SetParent(go.transform, false);
                cc._isAsset = false;
            }
            return go;
        }

        static bool IsCopied(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) return false;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
            // Readonly fields and the backing fields of auto-properties are copied here. Unity's
            // Instantiate does not serialize readonly fields, nor backing fields that lack
            // SerializeField, so the clone keeps their initial values.
            return f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.Name.EndsWith("k__BackingField");
        }

        internal static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsCopied(f) && CopyValue(f.GetValue(src), map, depth, out var v)) f.SetValue(dst, v);
        }

        static bool CopyValue(object v, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            if (v is Delegate || depth > 10) return false;
            var type = v.GetType();
            if (v is Array a)
            {
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (CopyValue(a.GetValue(i), map, depth + 1, out var e)) copy.SetValue(e, i);
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) list.Add(CopyValue(item, map, depth + 1, out var e) ? e : null);
                result = list;
                return true;
            }
            // Dictionaries are copied entry by entry here. Unity does not serialize Dictionary
            // fields, so in Unity the clone keeps the value its own initializer gives.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var dict = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in (IDictionary)v) dict[e.Key] = CopyValue(e.Value, map, depth + 1, out var ev) ? ev : null;
                result = dict;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                result = Activator.CreateInstance(type, true);
                CopyFields(v, result, type, map, depth + 1);
            }
            // A value of a class without Serializable, or without a parameterless constructor, is
            // shared with the original here. Unity does not serialize such a field, so in Unity
            // the clone keeps the value its own initializer gives.
            return true;
        }
    }
}

// Plain stand-in for the Unity engine: Resources (prefab templates from JSON descriptions, text assets) and TextAsset.
//
// A prefab is described by Resources/<path>.json:
//   { "name": "Grill", "tag": "Untagged", "layer": 0, "active": true,
//     "position": [0,0,0], "rotation": [0,90,0], "scale": [1,1,1],            (local; all keys optional)
//     "components": [ { "type": "BoxCollider", "size": [1,1,1], "isTrigger": true },
//                     { "type": "Assets.Scripts.Controllers.CraftResources.RaftInteractiveGrill",
//                       "Bonfire": "#Bonfire", "Speed": 2.5, "FishPrefab": "@Prefabs/Fish", "Names": ["a", "b"] } ],
//     "children": [ { "name": "Bonfire", "active": false, "components": [] } ] }
// "type": a full or short type name, searched in every loaded assembly. Every other key of a component
// sets the field or property of that name (public or private, inherited too), converted by its type:
// number, bool, string, enum by name, [x,y,z] to Vector3 or to Quaternion (Euler angles), an array to T[]
// or List<T>.
// "#" is the prefab's root and "#A/B" the object at path A/B below it; the member's type picks the GameObject,
// its Transform or its component of that type. "@path" is another resource: Resources.Load(path, member type).
// A loaded prefab is an inactive template (not in the scene); Instantiate makes live copies of it. As in
// Unity, a copy keeps public and [SerializeField] fields and auto-properties; other private fields start fresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> Cache = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        internal static void ClearCache() => Cache.Clear();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>Loads a prefab template, a text asset, or a placeholder asset; null when no file.</summary>
        public static Object Load(string path, Type type)
        {
            if (Cache.TryGetValue((path, type), out var cached)) return cached;
            var file = FindFile(path, type == typeof(GameObject) ? new[] { ".json" } : type == typeof(TextAsset) ? new[] { ".json", ".txt" } : null);
            if (file == null) return null;
            Object result;
            if (type == typeof(GameObject))
            {
                var template = new GameObject(Path.GetFileNameWithoutExtension(file), true);
                Cache[(path, type)] = template;
                using (var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                    new PrefabReader(template).Read(doc.RootElement);
                return template;
            }
            if (type == typeof(TextAsset)) result = new TextAsset(File.ReadAllText(file));
            else result = (Object)Activator.CreateInstance(type, true); // art and sound: a named placeholder
            result.name = Path.GetFileNameWithoutExtension(file);
            return Cache[(path, type)] = result;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Host.ResourcesPath, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Path.ChangeExtension(Path.GetRelativePath(Host.ResourcesPath, f), null).Replace('\\', '/')).Distinct()
                .Select(p => (T)Load(p, typeof(T))).Where(o => o != null).ToArray();
        }

        static string FindFile(string path, string[] extensions)
        {
            var basePath = Path.Combine(Host.ResourcesPath, path);
            if (extensions != null) return extensions.Select(e => basePath + e).FirstOrDefault(File.Exists);
            var dir = Path.GetDirectoryName(basePath);
            return Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(basePath) + ".*").OrderBy(f => f).FirstOrDefault() : null;
        }

        internal static Type FindType(string name)
        {
            if (Types.TryGetValue(name, out var t)) return t;
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } });
            t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name && x.Namespace == "UnityEngine") ?? all.FirstOrDefault(x => x.Name == name);
            if (t == null) throw new TypeLoadException("Prefab component type not found: " + name);
            return Types[name] = t;
        }

        /// <summary>Builds a template from a prefab description: first the objects and components, then their members.</summary>
        sealed class PrefabReader
        {
            readonly GameObject _root;
            readonly List<(object target, JsonElement data)> _members = new List<(object, JsonElement)>();
            readonly HashSet<Component> _listed = new HashSet<Component>();

            public PrefabReader(GameObject root) => _root = root;

            public void Read(JsonElement data)
            {
                Build(_root, data);
                foreach (var (target, element) in _members) SetMembers(target, element);
            }

            void Build(GameObject go, JsonElement data)
            {
                if (data.TryGetProperty("name", out var v)) go.name = v.GetString();
                if (data.TryGetProperty("tag", out v)) go.tag = v.GetString();
                if (data.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
                if (data.TryGetProperty("active", out v)) go.ActiveSelfField = v.GetBoolean();
                var t = go.transform;
                if (data.TryGetProperty("position", out v)) t.localPosition = (Vector3)Convert(v, typeof(Vector3));
                if (data.TryGetProperty("rotation", out v)) t.localRotation = (Quaternion)Convert(v, typeof(Quaternion));
                if (data.TryGetProperty("scale", out v)) t.localScale = (Vector3)Convert(v, typeof(Vector3));
                if (data.TryGetProperty("components", out v))
                    foreach (var c in v.EnumerateArray())
                    {
                        var type = FindType(c.GetProperty("type").GetString());
                        // a component that RequireComponent already added is taken, not added twice
                        var comp = type == typeof(Transform) ? t : go.Components.FirstOrDefault(x => x.GetType() == type && !_listed.Contains(x)) ?? go.AddComponent(type);
                        _listed.Add(comp);
                        _members.Add((comp, c));
                    }
                if (data.TryGetProperty("children", out v))
                    foreach (var c in v.EnumerateArray())
                    {
                        var child = new GameObject("GameObject");
                        child.transform.SetParent(t, false);
                        Build(child, c);
                    }
            }

            void SetMembers(object target, JsonElement data)
            {
                foreach (var p in data.EnumerateObject())
                {
                    if (p.Name == "type") continue;
                    var (memberType, set) = FindMember(target.GetType(), p.Name);
                    if (set == null) throw new MissingMemberException(target.GetType().FullName, p.Name);
                    set(target, Convert(p.Value, memberType));
                }
            }

            static (Type, Action<object, object>) FindMember(Type type, string name)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; t != null; t = t.BaseType)
                {
                    var f = t.GetField(name, flags);
                    if (f != null) return (f.FieldType, f.SetValue);
                    var p = t.GetProperty(name, flags);
                    if (p?.SetMethod != null) return (p.PropertyType, p.SetValue);
                }
                return (null, null);
            }

            object Convert(JsonElement v, Type type)
            {
                if (v.ValueKind == JsonValueKind.String)
                {
                    var s = v.GetString();
                    if (type == typeof(string)) return s;
                    if (s.StartsWith("#")) return Reference(s.Substring(1), type);
                    if (s.StartsWith("@")) return Load(s.Substring(1), type);
                    if (type.IsEnum) return Enum.Parse(type, s, true);
                }
                if (type == typeof(bool)) return v.GetBoolean();
                if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
                if (v.ValueKind == JsonValueKind.Array)
                {
                    var items = v.EnumerateArray().ToList();
                    float F(int i) => items[i].GetSingle();
                    if (type == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
                    if (type == typeof(Quaternion)) return Quaternion.Euler(F(0), F(1), F(2));
                    if (type.IsArray)
                    {
                        var a = Array.CreateInstance(type.GetElementType(), items.Count);
                        for (int i = 0; i < items.Count; i++) a.SetValue(Convert(items[i], type.GetElementType()), i);
                        return a;
                    }
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var list = (IList)Activator.CreateInstance(type);
                        foreach (var item in items) list.Add(Convert(item, type.GetGenericArguments()[0]));
                        return list;
                    }
                }
                throw new FormatException("Cannot convert " + v + " to " + type.FullName);
            }

            object Reference(string path, Type type)
            {
                var t = path.Length == 0 ? _root.transform : _root.transform.Find(path);
                if (t == null) throw new ArgumentException("Prefab " + _root.name + " has no object at #" + path);
                if (type == typeof(GameObject)) return t.gameObject;
                if (type == typeof(Transform)) return t;
                return t.GetComponent(type);
            }
        }
    }
}

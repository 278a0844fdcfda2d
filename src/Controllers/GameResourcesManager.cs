using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    /// <summary>
    /// Instantiates prefabs by their reference name; the resource path of each name comes from the
    /// reference text References/PrefabPaths, a JSON object of name to path.
    /// </summary>
    public static class GameResourcesManager
    {
        private const string PathsReference = "References/PrefabPaths";

        private static Dictionary<string, string> _paths;

        public static Dictionary<string, string> Paths
        {
            get
            {
                if (_paths == null)
                {
                    _paths = JsonSerializer.Deserialize<Dictionary<string, string>>(Resources.Load<TextAsset>(PathsReference).text);
                }
                return _paths;
            }
        }

        private static GameObject LoadPrefab(string name)
        {
            return Resources.Load<GameObject>(Paths[name]);
        }

        /// <summary>
        /// Without a parent the object goes to the scene root; with one it keeps the prefab's local
        /// position, rotation and scale under it.
        /// </summary>
        public static GameObject InstantiateFromReference(string name, GameObject parent = null)
        {
            return parent == null ? Object.Instantiate(LoadPrefab(name)) : Object.Instantiate(LoadPrefab(name), parent.transform);
        }

        public static GameObject InstantiateFromReferenceLocal(string name, GameObject parent, Vector3 position, Vector3 scale, Quaternion rotation)
        {
            Transform newTransform = InstantiateFromReference(name, parent).transform;
            newTransform.localPosition = position;
            newTransform.localRotation = rotation;
            newTransform.localScale = scale;
            return newTransform.gameObject;
        }

        public static GameObject InstantiateFromReferenceGlobal(string name, GameObject parent, Vector3 position, Vector3 scale, Quaternion rotation)
        {
            GameObject newObject = Object.Instantiate(LoadPrefab(name), position, rotation, parent == null ? null : parent.transform);
            newObject.transform.localScale = scale;
            return newObject;
        }

        /// <summary>
        /// Puts the object at the parent's origin, keeping the prefab's own scale (hand-held items).
        /// </summary>
        public static GameObject InstantiateFromReferenceScaleSaving(string name, GameObject parent)
        {
            Transform newTransform = InstantiateFromReference(name, parent).transform;
            newTransform.localPosition = Vector3.zero;
            newTransform.localRotation = Quaternion.identity;
            return newTransform.gameObject;
        }

        /// <summary>
        /// NGUI child: zero local position, identity rotation, unit scale, the parent's layer.
        /// </summary>
        public static GameObject AddChildFromReference(GameObject parent, string name)
        {
            return NGUITools.AddChild(parent, LoadPrefab(name));
        }
    }
}

/*
 * Keeps the registry of placed constructions and rebuilds them from save data. Constructions are
 * tracked twice: a list sets the order for iteration and serialization, and a map keyed by
 * GetCommonId lets restored objects find their parents. Init must run first, because it stores the
 * GameManager and creates the root object that rebuilt constructions are parented under.
 * RebuildMapConstructions works in two passes. It instantiates and registers every saved object
 * before it restores any parent links or custom objects, and then turns construction mode off for
 * all of them.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Controllers;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.MapConstructions;
using UnityEngine;

namespace Assets.Scripts.Controllers
{
    public class ConstructionManager : MonoBehaviour
    {
        /// <summary>
        /// Parent GameObject for every construction created by RebuildMapConstructions; null until
        /// Init runs.
        /// </summary>
        private GameObject _constructionsRoot;

        private List<ConstructionObject> _constructions = new List<ConstructionObject>();
        /// <summary>
        /// Lookup by common id. PlaceObject overwrites an entry that has the same id, while the
        /// list keeps both objects.
        /// </summary>
        private Dictionary<string, ConstructionObject> _constructionsIds = new Dictionary<string, ConstructionObject>();

        public GameManager GameManager;

        public void Init(GameManager gameManager)
        {
            GameManager = gameManager;
            this.CreateConstructionsRoot();
        }

        public GameObject GetConstructionsRoot()
        {
            return _constructionsRoot;
        }

        void CreateConstructionsRoot()
        {
            // Placed at the world origin with identity rotation and unit scale, so the root adds
            // no offset, turn or scale to its children.
            _constructionsRoot = new GameObject("ConstructionsRoot");
            var rootTransform = _constructionsRoot.transform;
            rootTransform.position = Vector3.zero;
            rootTransform.localRotation = Quaternion.identity;
            rootTransform.localScale = Vector3.one;
        }

        public void PlaceObject(ConstructionObject constructionObject)
        {
            _constructions.Add(constructionObject);
            _constructionsIds[constructionObject.GetCommonId()] = constructionObject;
        }

        /// <summary>
        /// Removal goes by reference in the list and by common id in the map.
        /// </summary>
        public void EraseObject(ConstructionObject constructionObject)
        {
            _constructions.Remove(constructionObject);
            _constructionsIds.Remove(constructionObject.GetCommonId());
        }

        public void SetConstructionMode(bool enable)
        {
            foreach (var constructionObject in _constructions)
            {
                constructionObject.EnableConstructionMode(enable);
            }
        }

        public List<ConstructionObjectSaveModel> GetSerializedConstructionObjects()
        {
            List<ConstructionObjectSaveModel> constructionObjects = new List<ConstructionObjectSaveModel>();
            foreach (var constructionObject in _constructions)
            {
                constructionObjects.Add(constructionObject.GetSerializedObject());
            }

            return constructionObjects;
        }

        /// <summary>
        /// Requires Init to have run. Each Position and Rotation array needs at least three
        /// entries, and rotation is given as Euler angles in degrees.
        /// </summary>
        public void RebuildMapConstructions(List<ConstructionObjectSaveModel> constructionObjects)
        {
            foreach (var constructionObjectModel in constructionObjects)
            {
                // BaseItemName must resolve to an ItemConstruction, whose Prefab is instantiated
                // under the root.
                ItemConstruction itemConstruction = ItemBasePool.GetItem(constructionObjectModel.BaseItemName) as ItemConstruction;
                Vector3 position = new Vector3(constructionObjectModel.Position[0], constructionObjectModel.Position[1],
                    constructionObjectModel.Position[2]);
                Vector3 rotation = new Vector3(constructionObjectModel.Rotation[0], constructionObjectModel.Rotation[1],
                    constructionObjectModel.Rotation[2]);

                GameObject constructionObject = GameResourcesManager.InstantiateFromReferenceGlobal(itemConstruction.Prefab, _constructionsRoot, position, Vector3.one, Quaternion.Euler(rotation));
                ConstructionObject newConstruction = constructionObject.GetComponent<ConstructionObject>();
                newConstruction.Init(this, itemConstruction, constructionObjectModel.Id);
                newConstruction.SetHp(constructionObjectModel.Hp);
                this.PlaceObject(newConstruction);
            }

            // Second pass: every saved object is registered by now, so a parent resolves even if
            // it was saved after its child. An Id or ParentId missing from the map throws
            // KeyNotFoundException.
            foreach (var constructionObjectModel in constructionObjects)
            {
                if (!String.IsNullOrEmpty(constructionObjectModel.ParentId))
                {
                    var child = _constructionsIds[constructionObjectModel.Id];
                    _constructionsIds[constructionObjectModel.ParentId].Place(child, constructionObjectModel.ParentPlacerId);
                }

                if (constructionObjectModel.CustomObjects.Count > 0)
                {
                    var currentConstruction = _constructionsIds[constructionObjectModel.Id];
                    currentConstruction.PlaceCustomObjects(constructionObjectModel.CustomObjects);
                }
            }

            // Every registered construction leaves construction mode, including any placed before
            // the rebuild.
            this.SetConstructionMode(false);
        }
    }
}

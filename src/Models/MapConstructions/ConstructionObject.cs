/*
 * Models one built piece that other pieces and add-ons attach to through placer components among
 * its children. Init must run before anything else: it maps every placer to an empty slot, sets
 * the id and fills hit points from the item. Place and PlaceCustomObject fill slots and link the
 * child back through Parent. Destruction runs upward: a destroyed child tells its parent, so the
 * slot's placer is shown again. GetSerializedObject captures transform, parent link, hit points
 * and add-ons for saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.Models.MapConstructions
{
    public class ConstructionObject : MonoBehaviour, IHitable, IDamageable
    {
        /// <summary>
        /// Order comes from GetComponentsInChildren at Init. A placer's index here is saved as the
        /// child's IdInParent, so reloading needs the prefab to yield its placers in the same
        /// order.
        /// </summary>
        private List<ConstructionPartPlacer> _partPlacers;
        private Dictionary<ConstructionCustomPartPlacer, ConstructionCustomObject> _customPlacedObjects;
        private List<ConstructionCustomPartPlacer> _customPartsPlacers;
        private ConstructionManager _manager;
        private ItemConstruction _item;

        private string _id;

        private float _maxHp;
        private float _hp;

        private bool _initialized;

        public ConstructionObject Parent { get; set; }
        private int IdInParent { get; set; }

        [SerializeField]
        private Dictionary<ConstructionPartPlacer, ConstructionObject> _placedObjects;

        /// <summary>
        /// A placer that was not a child at this point is missing from the dictionaries, so Place
        /// throws KeyNotFoundException for it. An empty id marks a new object and gets a generated
        /// one; a loaded object passes its saved id.
        /// </summary>
        public void Init(ConstructionManager manager, ItemConstruction item, string id = "")
        {
            _manager = manager;
            _item = item;

            _placedObjects = new Dictionary<ConstructionPartPlacer, ConstructionObject>();
            _partPlacers = new List<ConstructionPartPlacer>(GetComponentsInChildren<ConstructionPartPlacer>());
            foreach (var part in _partPlacers)
            {
                _placedObjects[part] = null;
            }

            _customPlacedObjects = new Dictionary<ConstructionCustomPartPlacer, ConstructionCustomObject>();
            _customPartsPlacers = new List<ConstructionCustomPartPlacer>(GetComponentsInChildren<ConstructionCustomPartPlacer>());
            foreach (var part in _customPartsPlacers)
            {
                _customPlacedObjects[part] = null;
            }

            _id = string.IsNullOrEmpty(id) ? GenerateId() : id;
            // Hit points always start full; loading restores a saved value afterwards through
            // SetHp.
            _maxHp = _item.MaxConditionPoints;
            _hp = _maxHp;
            _initialized = true;
        }

        public string GetCommonId()
        {
            return _id;
        }

        private void Update()
        {
            if (gameObject.name.Contains("1") && _initialized)
            {
                Debug.Log(gameObject.name + "  " + _placedObjects.Count);
            }
        }

        /// <summary>
        /// Build placing object
        /// </summary>
        /// <param name="placingObject">Object to place</param>
        /// <param name="placer">Part placer</param>
        public virtual void Place(ConstructionObject placingObject, ConstructionPartPlacer placer)
        {
            // An occupied slot makes the call do nothing, so the second piece is not linked.
            if (_placedObjects[placer] == null)
            {
                _placedObjects[placer] = placingObject;
                placingObject.Parent = this;
                placingObject.IdInParent = _partPlacers.IndexOf(placer);
                placer.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Places by index into _partPlacers, the same index that is saved as ParentPlacerId. An
        /// index outside the list throws ArgumentOutOfRangeException.
        /// </summary>
        public virtual void Place(ConstructionObject placingObject, int partPlacerId)
        {
            var placer = _partPlacers[partPlacerId];
            Place(placingObject, placer);
        }

        /// <summary>
        /// Unlike Place, this instantiates the add-on itself under the placer, at zero local offset
        /// and unit scale. It disables the placer's collider instead of hiding the placer, and
        /// gives the new object a fresh id.
        /// </summary>
        public virtual void PlaceCustomObject(ItemConstructionCustom customItem, ConstructionCustomPartPlacer placer)
        {
            if (_customPlacedObjects[placer] == null)
            {
                var customObject = GameResourcesManager.InstantiateFromReferenceLocal(customItem.Prefab, placer.gameObject, Vector3.zero, Vector3.one, Quaternion.identity);
                placer.Collider.enabled = false;

                _customPlacedObjects[placer] = customObject.GetComponent<ConstructionCustomObject>();
                _customPlacedObjects[placer].Parent = this;
                _customPlacedObjects[placer].IdInParent = _customPartsPlacers.IndexOf(placer);
                _customPlacedObjects[placer].Init(_manager, customItem);
            }
        }

        /// <summary>
        /// Restores add-ons from save data by placer index and item name, passing on the saved id
        /// and hit points. It has no occupied-slot check, so it suits a freshly initialised object.
        /// </summary>
        public virtual void PlaceCustomObjects(List<CustomConstructionObjectSaveModel> customObjects)
        {
            foreach (var customData in customObjects)
            {
                var placer = _customPartsPlacers[customData.ParentPlacerId];
                var customItem = FactoryManager.ItemBasePool.GetItem(customData.BaseItemName) as ItemConstructionCustom;
                var customObject = GameResourcesManager.InstantiateFromReferenceLocal(customItem.Prefab, placer.gameObject, Vector3.zero, Vector3.one, Quaternion.identity);
                placer.Collider.enabled = false;

                _customPlacedObjects[placer] = customObject.GetComponent<ConstructionCustomObject>();
                _customPlacedObjects[placer].Parent = this;
                _customPlacedObjects[placer].IdInParent = customData.ParentPlacerId;
                _customPlacedObjects[placer].Init(_manager, customItem, customData.Id);
                _customPlacedObjects[placer].SetHp(customData.Hp);
            }
        }

        /// <summary>
        /// Joins the UTC tick count and a random number from 0 to 999 as text, with no separator.
        /// For example, ticks 5000 and 42 give "500042". It also overwrites _id.
        /// </summary>
        public string GenerateId()
        {
            return _id = DateTime.UtcNow.Ticks + UnityEngine.Random.Range(0, 1000).ToString();
        }

        public void ChildWasDestroyed(ConstructionObject child)
        {
            // The placer is shown again so the slot can be reused: the dictionary still holds the
            // child, but once destroyed it compares equal to null, so Place accepts the placer again.
            if (_placedObjects.ContainsValue(child))
            {
                foreach (var entry in _placedObjects)
                {
                    if (entry.Value == child)
                    {
                        entry.Key.gameObject.SetActive(true);
                    }
                }
            }
        }

        public void CustomChildWasDestroyed(ConstructionCustomObject child)
        {
            if (_customPlacedObjects.ContainsValue(child))
            {
                foreach (var entry in _customPlacedObjects)
                {
                    if (entry.Value == child)
                    {
                        entry.Key.gameObject.SetActive(true);
                        entry.Key.Collider.enabled = true;
                    }
                }
            }
        }

        public ConstructionObjectSaveModel GetSerializedObject()
        {
            var cashedTransform = transform;
            var saveObject = new ConstructionObjectSaveModel();
            saveObject.Position = cashedTransform.position;
            saveObject.Rotation = cashedTransform.eulerAngles;
            saveObject.Id = _id;
            saveObject.BaseItemName = _item.Names[0];
            // A root piece saves an empty ParentId and placer index 0, so the index only means
            // something when ParentId is set.
            saveObject.ParentId = Parent == null ? string.Empty : Parent.GetCommonId();
            saveObject.ParentPlacerId = Parent == null ? 0 : IdInParent;
            saveObject.Hp = GetHp();
            saveObject.CustomObjects = new List<CustomConstructionObjectSaveModel>();
            foreach (var customPart in _customPlacedObjects)
            {
                if (customPart.Value != null)
                {
                    saveObject.CustomObjects.Add(customPart.Value.GetSerializedObject());
                }
            }
            return saveObject;
        }

        /// <summary>
        /// With enable true every free placer is shown, and with false it is hidden; a filled
        /// placer stays hidden either way. Custom placers are toggled only through their colliders.
        /// </summary>
        public void EnableConstructionMode(bool enable)
        {
            foreach (var placedObj in _placedObjects)
            {
                placedObj.Key.gameObject.SetActive(placedObj.Value == null ? enable : false);
            }

            foreach (var placedObj in _customPlacedObjects)
            {
                placedObj.Key.Collider.enabled = placedObj.Value == null ? enable : false;
            }
        }

        #region damage and destroy base

        /// <summary>
        /// The parent is told first so it can reopen the slot. Then add-ons are torn down and the
        /// manager drops this object before the GameObject is destroyed, which Unity completes at
        /// the end of the frame.
        /// </summary>
        private void DestroyConstructionObject()
        {
            if (Parent != null)
            {
                Parent.ChildWasDestroyed(this);
            }

            DestroyCustomObjects();

            _manager.EraseObject(this);
            Destroy(gameObject);
        }

        private void DestroyCustomObjects()
        {
            foreach (var customObj in _customPlacedObjects.Values)
            {
                if (customObj != null)
                {
                    customObj.DestroyCustomObject();
                }
            }
        }

        /// <summary>
        /// Each hit subtracts the item's DamagePoints, and any item with "crowbar" among its names
        /// sets hit points to -1. Destruction needs a value below zero, so exactly 0 survives: from
        /// 100 with DamagePoints 40, the hits leave 60, then 20, then -20, which destroys it.
        /// </summary>
        public void Hit(ItemBase item, float damage)
        {
            _hp -= item.DamagePoints;

            if (item.Names.Contains("crowbar"))
            {
                _hp = -1;
            }

            if (_hp < 0)
            {
                DestroyConstructionObject();
            }
        }

        /// <summary>
        /// Decided by whether the item's first name contains "wood"; anything else counts as stone.
        /// </summary>
        public MaterialType GetMaterialType()
        {
            if (_item.Names[0].Contains("wood"))
            {
                return MaterialType.Wood;
            }
            return MaterialType.Stone;
        }

        public void SetHp(float hp)
        {
            _hp = hp;
        }

        public float GetHp()
        {
            return _hp;
        }

        public float GetMaxHp()
        {
            return _maxHp;
        }

        public bool NeedShowDamage()
        {
            return true;
        }

        #endregion
    }
}

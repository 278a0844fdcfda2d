using System;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.Models.MapConstructions
{
    /// <summary>
    /// A custom piece placed on a ConstructionObject's custom placer and saved with it. Hits wear
    /// it down like its parent, and when its hp drops below zero the parent is told and it goes.
    /// </summary>
    public class ConstructionCustomObject : MonoBehaviour, IHitable, IDamageable
    {
        private ItemConstructionCustom _item;
        private string _id;
        private float _maxHp;
        private float _hp;

        public ConstructionObject Parent { get; set; }
        public int IdInParent { get; set; }

        /// <summary>
        /// An empty id means a fresh build and a new id; loading passes the saved one. The manager
        /// keeps only whole pieces, so a custom piece needs nothing from it.
        /// </summary>
        public void Init(ConstructionManager manager, ItemConstructionCustom item, string id = "")
        {
            _item = item;
            _id = string.IsNullOrEmpty(id)
                ? DateTime.UtcNow.Ticks + UnityEngine.Random.Range(0, 1000).ToString()
                : id;
            _maxHp = _item.MaxConditionPoints;
            _hp = _maxHp;
        }

        public CustomConstructionObjectSaveModel GetSerializedObject()
        {
            var saveObject = new CustomConstructionObjectSaveModel();
            saveObject.Id = _id;
            saveObject.BaseItemName = _item.Names[0];
            saveObject.ParentId = Parent == null ? string.Empty : Parent.GetCommonId();
            saveObject.ParentPlacerId = IdInParent;
            saveObject.Hp = _hp;
            return saveObject;
        }

        /// <summary>
        /// The parent is told first so it can show the freed placer again.
        /// </summary>
        public void DestroyCustomObject()
        {
            if (Parent != null)
            {
                Parent.CustomChildWasDestroyed(this);
            }
            Destroy(gameObject);
        }

        /// <summary>
        /// Same rules as ConstructionObject.Hit: the item's DamagePoints count, a crowbar destroys
        /// at once, and hp of exactly 0 still stands.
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
                DestroyCustomObject();
            }
        }

        public MaterialType GetMaterialType()
        {
            return _item.Names[0].Contains("wood") ? MaterialType.Wood : MaterialType.Stone;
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
    }
}

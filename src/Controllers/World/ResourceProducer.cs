using Assets.Scripts.Controllers.World.Base;
using Assets.Scripts.Models;
using Assets.Scripts.Models.FactoryManager;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.MultiplayerWorld;
using UnityEngine;

namespace Assets.Scripts.Controllers.World
{
    /// <summary>
    /// A resource spawner in the world (a palm, a heap of planks...). Its template, the entry
    /// ProducerType of the reference text ProducerTemplates, says how many hits it yields
    /// (product_size) and what each hit puts into the player's inventory (resources); once empty it
    /// removes itself if the template says destroy_when_empty.
    /// </summary>
    public class ResourceProducer : MonoBehaviour, IHitable
    {
        private const string TemplatesReference = "ProducerTemplates";

        public string ProducerType;
        public MaterialType Material = MaterialType.Wood;

        public int GlobalId { get; set; }
        public bool OnDestroyState { get; private set; }

        private GameManager _gameManager;
        private ProducerTemplate _template;
        private int _productsLeft;

        public void Init(GameManager gameManager)
        {
            _gameManager = gameManager;
            var templates = new JSONObject(gameManager.ReferencesManager.References[TemplatesReference]);
            _template = new ProducerTemplate(templates[ProducerType]);
            _productsLeft = Random.Range(_template.ProductSize.Min, _template.ProductSize.Max + 1);
        }

        public void Hit(ItemBase item, float damage)
        {
            if (OnDestroyState || _productsLeft <= 0)
                return;

            _productsLeft--;
            var inventory = _gameManager.LevelManager.Player.Inventory;
            foreach (var resource in _template.Resources)
            {
                var amount = Random.Range(resource.Value.Min, resource.Value.Max + 1);
                if (amount > 0)
                    inventory.Add(ItemHolderFactory.GetItem(resource.Key, amount));
            }

            if (_productsLeft == 0 && _template.SelfDestroyWhenEmpty)
                WorldObjectsPool.RemoveResourceSpawner(GlobalId);
        }

        public MaterialType GetMaterialType()
        {
            return Material;
        }

        public void DestroyObject()
        {
            OnDestroyState = true;
            Destroy(gameObject);
        }
    }
}

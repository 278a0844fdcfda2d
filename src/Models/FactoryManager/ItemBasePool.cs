/*
 * Loads every item definition once and looks definitions up by name. The first GetItem call
 * triggers Load, which reads the JSON asset. For each top-level key, Load picks the parser
 * registered under that key and runs it on every entry in that key's list. Each parsed definition
 * is indexed under all of its names, so several names map to one shared object.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Models.Items;
using Assets.Scripts.Models.Items.Base;
using Assets.Scripts.Models.Items.SpecialItems;
using UnityEngine;

namespace Assets.Scripts.Models.FactoryManager
{
    /// <summary>
    /// Every item definition, read on first use from Resources/References/Items: one key per item
    /// class, each holding a list of entries for that class's GetModel.
    /// </summary>
    public static class ItemBasePool
    {
        /// <summary>
        /// If the asset has a key with no entry here, the indexer in Load throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, Func<JSONObject, ItemBase>> Parsers = new Dictionary<string, Func<JSONObject, ItemBase>>
        {
            {"food", ItemFood.GetModel},
            {"medical", ItemMedical.GetModel},
            {"resource", ItemResource.GetModel},
            {"seed", ItemSeed.GetModel},
            {"liquid", ItemLiquid.GetModel},
            {"fluid_can", ItemFluidCan.GetModel},
            {"spare_part", ItemSparePart.GetModel},
            {"shop_package", ItemShopPackageOfItems.GetModel},
            {"furniture", ItemFurniture.GetModel},
            {"farming", ItemFarming.GetModel},
            {"outside", ItemOutside.GetModel},
            {"firearm", ItemFirearm.GetModel},
            {"ammo", ItemAmmo.GetModel},
            {"construction", ItemConstruction.GetModel},
            {"construction_custom", ItemConstructionCustom.GetModel},
            {"tool", ItemTool.GetModel},
            {"torch", ItemTorch.GetModel},
            {"raft_hand_item", RaftBaseHandItem.GetModel}
        };

        /// <summary>
        /// Null until the first lookup; after Load it maps each name to its definition.
        /// </summary>
        private static Dictionary<string, ItemBase> _itemsByName;

        /// <summary>
        /// The definition having this among its names, or null.
        /// </summary>
        public static ItemBase GetItem(string name)
        {
            if (_itemsByName == null)
            {
                Load();
            }

            ItemBase item;
            _itemsByName.TryGetValue(name, out item);
            return item;
        }

        private static void Load()
        {
            var json = new JSONObject(Resources.Load<TextAsset>("References/Items").text);
            _itemsByName = new Dictionary<string, ItemBase>();
            // keys[i] and list[i] are the name and value of the same top-level field.
            for (int i = 0; i < json.keys.Count; i++)
            {
                Func<JSONObject, ItemBase> parser = Parsers[json.keys[i]];
                foreach (JSONObject entry in json.list[i].list)
                {
                    ItemBase item = parser(entry);
                    foreach (string itemName in item.Names)
                    {
                        // This uses indexer assignment rather than Add, so a name repeated in a
                        // later entry replaces the earlier definition instead of throwing.
                        _itemsByName[itemName] = item;
                    }
                }
            }
        }
    }
}

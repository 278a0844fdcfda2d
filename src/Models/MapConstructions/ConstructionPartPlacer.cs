/*
 * Marks an attachment slot that ConstructionObject collects with GetComponentsInChildren and hides
 * once a piece fills it.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.Models.MapConstructions
{
    public class ConstructionPartPlacer : MonoBehaviour
    {
        public List<ConstructionObjectType> ConnectableObjects;

        public ConstructionObject MainObject;
    }
}

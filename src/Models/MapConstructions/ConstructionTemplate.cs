/*
 * Holds a ConstructionObjectType, PartType, set per object in the Unity inspector.
 */
using Assets.Scripts.Models.Items;
using UnityEngine;

namespace Assets.Scripts.Models.MapConstructions
{
    public class ConstructionTemplate : MonoBehaviour
    {
        public ConstructionObjectType PartType;
    }
}

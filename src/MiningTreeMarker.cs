/*
 * Declares an empty MonoBehaviour with no data or behaviour; its presence on a GameObject is its
 * only effect.
 */
using UnityEngine;

public class MiningTreeMarker : MonoBehaviour
{

}

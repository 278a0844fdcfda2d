/*
 * Empty MonoBehaviour with no members; it adds no behaviour of its own.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers.Characters.Behaviours
{
	public class ImTarget : MonoBehaviour {
	}
}

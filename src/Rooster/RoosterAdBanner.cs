/*
 * Declares a behaviour with no fields or methods.
 */
using UnityEngine;

namespace Rooster
{
	public class RoosterAdBanner : MonoBehaviour {
	}
}

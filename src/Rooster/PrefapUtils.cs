using UnityEngine;

namespace Rooster
{
	public class PrefapUtils
	{
		// Instantiates the prefab of that name from Resources under parent.
		public static GameObject LoadPrefab(string name, bool worldPositionStays, Transform parent)
		{
			GameObject go = (GameObject)Object.Instantiate(Resources.Load(name));
			go.transform.SetParent(parent, worldPositionStays);
			return go;
		}
	}
}

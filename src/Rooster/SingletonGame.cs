using UnityEngine;

namespace Rooster
{
	// The scene's one T, found when first asked for and again once the cached one is destroyed.
	public class SingletonGame<T> : MonoBase where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
				}
				return instance;
			}
		}
	}
}

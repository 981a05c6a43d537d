using UnityEngine;

namespace Rooster
{
	// One T kept across scenes: the first one awake stays, a later duplicate destroys itself.
	public class Singleton<T> : MonoBase where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
					if (instance == null)
					{
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return instance;
			}
		}

		public override void Awake()
		{
			if (instance != null && instance != this)
			{
				Destroy(gameObject);
				return;
			}
			base.Awake();
			instance = this as T;
			DontDestroyOnLoad(gameObject);
		}
	}
}

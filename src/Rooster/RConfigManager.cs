/*
 * Starts OneSignal push notifications with the configured id and Google project when InitGCM is
 * set.
 */
using UnityEngine;

namespace Rooster
{
	public class RConfigManager : SingletonGame<RConfigManager>
	{
		[Header("Config OneSignal")]
		public bool InitGCM;
		public string googleProject;
		public string oneSignalId;

		void Start()
		{
			if (InitGCM)
			{
				OneSignal.Init(oneSignalId, googleProject);
			}
		}
	}
}

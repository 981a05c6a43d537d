using UnityEngine;

namespace Rooster
{
	// Follows the hero's x between the two clamps' x, at the height of the camera point.
	public class APCamera : SingletonGame<APCamera>
	{
		private Transform player;
		private Transform point;
		private Vector3 min;
		private Vector3 max;

		public void SetPlayerCamera(Transform player)
		{
			this.player = player;
		}

		public void SetPointCamera(Transform point)
		{
			this.point = point;
		}

		public void SetCameraClamp(Vector3 min, Vector3 max)
		{
			this.min = min;
			this.max = max;
		}

		void LateUpdate()
		{
			// The hero is gone after the finish.
			if (player == null)
			{
				return;
			}
			trans.position = new Vector3(Mathf.Clamp(player.position.x, min.x, max.x), point.position.y, trans.position.z);
		}
	}
}

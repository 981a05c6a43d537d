/*
 * Trigger zone that activates enemies as they enter. An Enemy-tagged collider gets Move, or Action
 * for EnemyBoss, based on the first matching enemy component. EnemyGun-tagged colliders with
 * EnemyGun get Action.
 */
using UnityEngine;
using Rooster;
/// <summary>
/// Camera action.
/// </summary>
public class CameraActionEnemy : MonoBase
{
	#region Methods [Engine]

	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("Enemy")) {
			// The checks run in this order and stop at the first component found.
			if (col.GetComponent (typeof(EnemyHedgehog))) {
				col.GetComponent<EnemyHedgehog> ().Move ();
			} else if (col.GetComponent (typeof(EnemyMushRoom))) {
				col.GetComponent<EnemyMushRoom> ().Move ();
			} else if (col.GetComponent (typeof(EnemyTurtle))) {
				col.GetComponent<EnemyTurtle> ().Move ();
			} else if (col.GetComponent (typeof(EnemyTurtleJump))) {
				col.GetComponent<EnemyTurtleJump> ().Move ();
			} else if (col.GetComponent (typeof(EnemyBoss))) {
				col.GetComponent<EnemyBoss> ().Action ();
			}
		} else if (col.CompareTag ("EnemyGun") && col.GetComponent (typeof(EnemyGun))) {
			col.GetComponent<EnemyGun> ().Action ();
		}
	}

	#endregion
}

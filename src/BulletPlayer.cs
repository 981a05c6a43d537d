/*
 * Player bullet. Move picks left or right and starts a coroutine that steps the bullet every
 * physics step, and it schedules a return to the pool after 1.5 seconds. Each step casts a
 * horizontal line across the collider; any hit there destroys the bullet shortly afterwards. A
 * short downward line kicks the bullet upward when it meets something on LayerMask. Trigger and
 * collision contacts with enemy tags hurt the enemy and destroy the bullet.
 */
using Rooster;
using System.Collections;
using UnityEngine;

/// <summary>
/// Bullet player.
/// </summary>
public class BulletPlayer : BulletBase, IBullet
{
	public float speed;
	public LayerMask LayerMask;
	private Vector3 Vdirection;
	private DirectionEnum _direction;
	#region IBullet Implementation

	public void Move (DirectionEnum direction)
	{
		_direction = direction;
		if (_direction == DirectionEnum.Left)
			Vdirection = Vector3.left;
		else
			Vdirection = Vector3.right;

		// The loop inside never exits on its own, so it keeps stepping until the object stops
		// running coroutines.
		StartCoroutine ("CheckBulletDirection");
		PoolUtils.Despawn (trans, 1.5f);
	}
	#endregion

	IEnumerator CheckBulletDirection ()
	{
		while (true) {
			yield return new WaitForFixedUpdate ();
			trans.Translate (Vdirection * speed * Time.deltaTime); 

			// The line spans the box collider's width at the bullet's height. With size.x 0.4 at x
			// 10, it casts from 9.8 to 10.2.
			LineCastHelper.CreateLine (trans.position.x - boxcollider2D.size.x / 2f, trans.position.y,
			                           trans.position.x + boxcollider2D.size.x / 2f, trans.position.y, LayerMask, delegate(RaycastHit2D ray) {
				if (ray.collider != null) {
					Run.After (0.025f, () => {
						DestroyBullet ();
					});
				}
			}, true);
			// The line reaches 0.05 below the collider's bottom edge, so a surface just under the
			// bullet still counts.
			LineCastHelper.CreateLine (trans.position.x, trans.position.y, 
			                           trans.position.x, trans.position.y - boxcollider2D.size.y / 2f - 0.05f, LayerMask, delegate(RaycastHit2D ray) {
				if (ray.collider != null) {
					// Velocity is set after AddForce, giving a small upward bounce that keeps the
					// travel direction.
					if (Vdirection == Vector3.left) { 
						rigid.AddForce (new Vector2 (-5, 30));
						rigid.velocity = new Vector2 (-0.25f, 2);
					} else { 
						rigid.AddForce (new Vector2 (5, 30));
						rigid.velocity = new Vector2 (0.25f, 2);
					}
				}
			}, true);
		}
	}

	
	public override void OnTriggerEnter2D (Collider2D col)
	{
		if (col.CompareTag ("EnemyHead")) {
			col.transform.parent.GetComponent<EnemyController> ().Hurt (gameObject);
			DestroyBullet ();
		} else if (col.CompareTag ("Enemy")) {
			// Enemy-tagged objects carrying EnemyGunBullet are not hurt, but they still destroy
			// this bullet.
			if (!col.GetComponent (typeof(EnemyGunBullet)))
				if (col != null && col.GetComponent (typeof(EnemyController))) {
					col.GetComponent<EnemyController> ().Hurt (gameObject);
				}
			DestroyBullet ();
		} else if (col.CompareTag ("EnemyTree")) {
			col.transform.parent.GetComponent<EnemyController> ().Hurt (gameObject);
			DestroyBullet ();
		}
	}

	
	/// <summary>
	/// Applies the same tag rules as the trigger handler, but for solid contacts.
	/// </summary>
	public override void OnCollisionEnter2D (Collision2D col)
	{
		if (col.collider.CompareTag ("EnemyHead")) {
			col.transform.parent.GetComponent<EnemyController> ().Hurt (gameObject);
			DestroyBullet ();
		} else if (col.collider.CompareTag ("Enemy")) {
			if (!col.collider.GetComponent (typeof(EnemyGunBullet))) {
				col.collider.GetComponent<EnemyController> ().Hurt (gameObject);
			}
			DestroyBullet ();
		} else if (col.collider.CompareTag ("EnemyTree")) {
			col.transform.parent.GetComponent<EnemyController> ().Hurt (gameObject);
			DestroyBullet ();
		}
	}

	#region IBullet implementation

	public void DestroyBullet ()
	{
		SingletonGame<EffectManager>.Instance.Explosion (trans);
		PoolUtils.Despawn (trans);
	}

	#endregion
}

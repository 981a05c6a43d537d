/*
 * Boss bullet that flies left every frame at speed. Move returns it to the pool after two seconds,
 * and destroying it plays an explosion and despawns it at once.
 */
using UnityEngine;
using Rooster;
public class BulletBoss : BulletBase, IBullet
{
	public float speed;
	#region IBullet implementation
	public void Move (DirectionEnum direction)
	{
		PoolUtils.Despawn (trans, 2f);
	}
	#endregion
	
	void Update ()
	{
		trans.Translate (Vector3.left * speed * Time.deltaTime); 
	}
	
	#region IBullet implementation
	public void DestroyBullet ()
	{
		SingletonGame<EffectManager>.Instance.Explosion (trans);
		PoolUtils.Despawn (trans);
	}
	#endregion
}

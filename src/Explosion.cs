/*
 * Returns this pooled explosion to its pool timeDestroy seconds after each enable; disabling first
 * cancels that pending despawn.
 */
using UnityEngine;
using System.Collections;

public class Explosion : Rooster.MonoBase
{
	public float timeDestroy;

	private void OnEnable()
	{
		StartCoroutine("DestroyExplosion");
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator DestroyExplosion()
	{
		yield return new WaitForSeconds(timeDestroy);
		Rooster.PoolUtils.Despawn(trans);
	}
}

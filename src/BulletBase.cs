/*
 * Base for bullet scripts. Awake caches the box collider, circle collider and rigidbody from the
 * same object, so subclasses can use them without repeated lookups.
 */
using UnityEngine;
using Rooster;

public class BulletBase : MonoBase
{
	[HideInInspector]
	public BoxCollider2D boxcollider2D;
	[HideInInspector]
	public CircleCollider2D circlecollider2D;
	[HideInInspector]
	public Rigidbody2D rigid;
	
	#region Methods [Engine]
	public override void Awake()
	{
		base.Awake();
		boxcollider2D = GetComponent<BoxCollider2D>();
		circlecollider2D = GetComponent<CircleCollider2D>();
		rigid = GetComponent<Rigidbody2D>();
	}
	
	public virtual void OnEnable()
	{
	}
	
	public virtual void OnDisable()
	{
	}
	
	#endregion
}

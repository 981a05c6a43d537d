/*
 * The base for items and blocks. Awake caches the sprite, animator, collider, rigidbody and
 * renderer, and hooks optional target-detection callbacks that subclasses can override. It also
 * remembers the enemy currently touching the item, so that EnemyTargetDead can hurt that enemy.
 */
using UnityEngine;
using Rooster;
using DG.Tweening;

public class ItemBase : MonoBase{

	protected tk2dSprite itemSprite = null;
	protected tk2dSpriteAnimator anim = null;
	/// <summary>
	/// The new modifier hides an inherited member of the same name, so code that reaches this
	/// through a base-type reference gets the base member, not this one.
	/// </summary>
	[HideInInspector]public new BoxCollider2D boxcollider2D = null;
	[HideInInspector]public Rigidbody2D rigid = null;
	protected MeshRenderer meshRenderer = null;
	protected PathologicalGames.Targetable target = null;

	public GameObject EnemyTarget{ get; set; }
	
	public override void Awake (){
		base.Awake ();
		meshRenderer = GetComponent<MeshRenderer>();
		itemSprite = GetComponent<tk2dSprite>();
		anim = GetComponent<tk2dSpriteAnimator>();
		boxcollider2D = GetComponent<BoxCollider2D>();
		rigid = GetComponent<Rigidbody2D>();
		// GetComponentInChildren also checks this object itself. The detection delegates are
		// registered only when a Targetable is found.
		target = (PathologicalGames.Targetable)GetComponentInChildren (typeof(PathologicalGames.Targetable));
		if (target != null) {
			target.AddOnDetectedDelegate( new PathologicalGames.Targetable.OnDetectedDelegate(OnDetected) );
			target.AddOnNotDetectedDelegate( new PathologicalGames.Targetable.OnNotDetectedDelegate(OnNotDetected) );
		}
	}
	
	public virtual void OnEnable (){
		
	}

	public virtual void OnDetected (PathologicalGames.TargetTracker source){

	}

	public virtual void OnNotDetected (PathologicalGames.TargetTracker source){

	}

	public void SetBrickDeath(){
		itemSprite.SetSprite("BrickDeath");
	}
	
	/// <summary>
	/// The enemy is hurt, and the reference cleared, only if the stored object has an
	/// EnemyController. Without one, the reference is kept.
	/// </summary>
	public void EnemyTargetDead(){
		if (EnemyTarget == null) 
			return;
		if(EnemyTarget.GetComponent(typeof(EnemyController)))
		{
			EnemyTarget.GetComponent<EnemyController>().Hurt(this.gameObject);
			EnemyTarget = null;
		}
		
	}
	
	/// <summary>
	/// This holds only the most recent Enemy-tagged object in contact. A second enemy replaces the
	/// first.
	/// </summary>
	public override void OnCollisionEnter2D  (Collision2D col){
		if(col.collider.CompareTag("Enemy")){
			EnemyTarget = col.gameObject;
		}
	}
	
	/// <summary>
	/// Leaving contact with any Enemy-tagged collider clears the reference.
	/// </summary>
	public override void OnCollisionExit2D (Collision2D col){
		if(col.collider.CompareTag("Enemy")){
			EnemyTarget = null;
		}
	}
}

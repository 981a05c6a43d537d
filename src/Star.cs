/*
 * A star power-up. Once Move starts it, the star slides sideways at 1.1 units per second. It
 * reverses direction when a linecast across its width hits the layer mask, bounces upward whenever
 * a short ray below it touches that mask, and returns to the pool when it enters an AreaDeath
 * trigger.
 */
using UnityEngine;
using Rooster;

public class Star : ItemBase {

	public LayerMask LayerMask;

	private Vector3 Vdirection;

	private bool IsMove = false;
	public void Visible(bool visible){
		if (visible)
			meshRenderer.enabled = true;
		else
			meshRenderer.enabled = false;
	}

	public void Move(){
		Vdirection = Vector3.right;
		// The force and the velocity together give the first hop, which goes up and to the right.
		rigid.AddForce (new Vector2 (10,20));
		rigid.velocity = new Vector2 (0.5f, 2.5f);
		IsMove = true;
	}

	void Update(){
		if(!IsMove) return;
		trans.Translate(Vdirection * 1.1f * Time.deltaTime);
		// The horizontal line spans the collider's width at its centre height; any hit flips the
		// direction.
		LineCastHelper.CreateLine (trans.position.x - boxcollider2D.size.x / 2, trans.position.y, trans.position.x + boxcollider2D.size.x / 2, trans.position.y, LayerMask, (ray) => {
			if(ray.collider != null){
				if(Vdirection == Vector3.left)
					Vdirection = Vector3.right;
				else
					Vdirection = Vector3.left;
			}
		}); 

		// The ray reaches 0.05 past the collider's bottom edge. Any hit gives a new hop in the
		// current direction, with a vertical velocity of 2.2.
		LineCastHelper.CreateLine (trans.position.x, trans.position.y, trans.position.x, trans.position.y - boxcollider2D.size.y / 2 - 0.05f, LayerMask, (ray) => {
			if(ray.collider != null){
				if(Vdirection == Vector3.left){
					rigid.AddForce (new Vector2 (-10,30));
					rigid.velocity = new Vector2 (-0.5f, 2.2f);
				}
				else {
					rigid.AddForce (new Vector2 (10,30));
					rigid.velocity = new Vector2 (0.5f, 2.2f);
				}
			}
		}); 
	}

	public override void OnTriggerEnter2D (Collider2D col){
		if(col.CompareTag("AreaDeath")){
			PoolUtils.Despawn(trans);
		}
	}
	
}

/*
 * An invisible brick that the player's head hits once from below. On that first hit it becomes
 * visible and solid, plays a bump sound and bounces up and back down.
 */
using UnityEngine;
using DG.Tweening;

public class HiddenBrickDeath : ItemBase {

	private bool HasAction = false;

	void Start(){
		Visible(false);
	}

	/// <summary>
	/// The renderer and collider belong to the parent brick, so a hidden brick can neither be seen
	/// nor stood on until this turns them on.
	/// </summary>
	public void Visible(bool visible){
		if (visible) {
			trans.parent.GetComponent<MeshRenderer>().enabled = true;
			trans.parent.GetComponent<BoxCollider2D>().enabled = true;
		}
		else {
			trans.parent.GetComponent<MeshRenderer>().enabled = false;
			trans.parent.GetComponent<BoxCollider2D>().enabled = false;
		}
	}
	
	public void Action(){
		SoundTrack.Bump();
		// The brick rises by Constants.BrickUp in 0.1s. The completion callback then lowers it by
		// the same amount from where it ends up.
		trans.parent.DOMoveY (trans.parent.position.y + Constants.BrickUp, 0.1f).SetEase (Ease.InSine).OnComplete (()=> {
			trans.parent.DOMoveY (trans.parent.position.y - Constants.BrickUp, 0.1f);
		});
	}

	public override void OnTriggerEnter2D (Collider2D col){
		if(col.CompareTag("PlayerHead") && !HasAction){
			Visible(true);
			Action();
			HasAction = true;
		}
	}
}

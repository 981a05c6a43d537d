/*
 * A hidden block that, on the first head hit, appears, bumps and reveals the vines object assigned
 * in the inspector.
 */
using UnityEngine;
using Rooster;
using DG.Tweening;

public class HiddenVines : ItemBase {

	public GameObject vines;
	private bool HasAction = false;

	void Start(){
		Visible(false);
	}
	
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
		trans.parent.DOMoveY (trans.parent.position.y + Constants.BrickUp, 0.1f).SetEase (Ease.InSine).OnComplete (()=> {
			SoundTrack.VineAppear();
			// The vines are enabled only after the block has finished moving back down, not while
			// it is still rising.
			trans.parent.DOMoveY (trans.parent.position.y - Constants.BrickUp, 0.1f).OnComplete (()=> {
				vines.SetActive(true);
			});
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

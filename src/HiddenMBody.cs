/*
 * A hidden block that, on the first head hit, appears, bumps and releases a power-up that depends
 * on the player's size. A small player gets a body mushroom that rises 0.41 over 1s, then switches
 * to physics and starts moving. A big or big-fire player gets a fire mushroom that rises 0.5 over
 * 0.5s and is then activated. HasAction keeps this to a single use.
 */
using UnityEngine;
using DG.Tweening;

public class HiddenMBody : ItemBase {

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
			SoundTrack.MushRoomAppear();
			trans.parent.DOMoveY (trans.parent.position.y - Constants.BrickUp, 0.1f);
			MushRoom mushRoom = PoolUtils.Spawn<MushRoom>("[MushRoom]Body",trans.parent.position, Quaternion.identity); 
			mushRoom.trans.DOMoveY (mushRoom.trans.position.y + 0.41f, 1f).SetEase (Ease.Linear).OnComplete (()=> {
				// The rigidbody becomes non-kinematic only after the rise finishes, so gravity
				// does not pull against the tween.
				mushRoom.rigid.isKinematic = false;
				mushRoom.Move();
			});
		});
	}

	public void ActionFire(){
		trans.parent.DOMoveY (trans.parent.position.y + Constants.BrickUp, 0.1f).SetEase (Ease.InSine).OnComplete (()=> {
			SoundTrack.MushRoomAppear();
			trans.parent.DOMoveY (trans.parent.position.y - Constants.BrickUp, 0.1f);
			MushRoomFire mushRoom = PoolUtils.Spawn<MushRoomFire>("[MushRoom]Fire",trans.parent.position, Quaternion.identity); 
			mushRoom.transform.DOMoveY (mushRoom.transform.position.y + 0.5f, 0.5f).SetEase (Ease.Linear).OnComplete (()=> {
				mushRoom.Active();
			});
		});
	}
	
	public override void OnTriggerEnter2D (Collider2D col){
		if(col.CompareTag("PlayerHead") && !HasAction){
			Visible(true);
			// Big and big-fire players both get the fire mushroom; every other player state gets
			// the body mushroom.
			if(ControllerManager.player.IsBodyBig || ControllerManager.player.IsBodyBigFire){
				ActionFire();
			}else{
				Action();
			}
			HasAction = true;
		}
	}
}

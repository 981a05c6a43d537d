/*
 * A hidden coin block. The first head hit from below shows the block and bumps it. It then pops a
 * pooled coin that rises and falls, and adds one coin and the score value to the UI counters.
 */
using UnityEngine;
using DG.Tweening;
using Rooster;

public class HiddenCoin : ItemBase {

	private int numberCoin = 0;
	public int score;

	void Start(){
		// numberCoin is set to 1 here, so the block pays out exactly once: Action decrements it to
		// 0, and the trigger check then ignores later hits.
		numberCoin = 1;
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
		SoundTrack.Coin();
		trans.parent.DOMoveY (trans.parent.position.y + Constants.BrickUp, 0.1f).SetEase (Ease.InSine).OnComplete (()=> {
			trans.parent.DOMoveY (trans.parent.position.y - Constants.BrickUp, 0.1f);
			// The coin is spawned only once the block starts back down. It flies up 0.8 and back
			// down 0.8 over 0.3s in total, then returns to the pool.
			Transform coinTrans = PoolUtils.Spawn("Coin",trans.parent.position, Quaternion.identity); 
			coinTrans.DOMoveY (coinTrans.position.y + 0.8f, 0.15f).SetEase (Ease.Linear).OnComplete (()=> {
				coinTrans.DOMoveY(coinTrans.position.y - 0.8f, 0.15f).SetEase(Ease.Linear).OnComplete (()=> {
					PoolUtils.Despawn(coinTrans);
				});
			});
		});
		// The counters update at once, without waiting for the animations to finish.
		numberCoin--;
		SingletonGame<GameUIManager>.Instance.UpdateCoin(1);
		SingletonGame<GameUIManager>.Instance.UpdateScore(score);
	}
	
	public override void OnTriggerEnter2D (Collider2D col){
		if(col.CompareTag("PlayerHead") && numberCoin >0){
			Visible(true);
			Action();
		}
	}
}

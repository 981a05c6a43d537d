/*
 * Coin block that, when the player's head enters its trigger, bounces up and back down and pops a
 * pooled coin that rises 0.8 units, falls back and despawns. It then adds one coin and the block's
 * score to the UI.
 */
using UnityEngine;
using PathologicalGames;
using Rooster;
using DG.Tweening;

public class BlockCoin : ItemBase
{
    private int numberCoin;
    public int score;
    
	void Start () {
        // One coin per block, so the first hit empties it. The numberCoin > 0 guard in
        // OnTriggerEnter2D then ignores later hits.
        numberCoin = 1;
	}

    public void Action()
    {
        SoundTrack.Coin();        
        trans.DOMoveY(trans.position.y + Constants.BrickUp, 0.1f).SetEase(Ease.InSine).OnComplete(delegate {
            trans.DOMoveY(trans.position.y - Constants.BrickUp, 0.1f);            
            Transform coinTrans = PoolUtils.Spawn( "Coin", trans.position, Quaternion.identity);            
            coinTrans.DOMoveY( coinTrans.position.y + 0.8f, 0.15f).SetEase(Ease.Linear).OnComplete(delegate {
               coinTrans.DOMoveY( coinTrans.position.y - 0.8f, 0.15f).SetEase(Ease.Linear).OnComplete(delegate {
                    PoolUtils.Despawn(coinTrans);
               });
            });
        });
        
        numberCoin -- ;
        if (numberCoin == 0)
        {
            SetBrickDeath();
        }
 
        GameUIManager.Instance.UpdateCoin(1);
        GameUIManager.Instance.UpdateScore(score);
    }

    public override void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag("PlayerHead") && numberCoin > 0 )
		{
            Action();
            EnemyTargetDead();
		}
	}
}

/*
 * Mushroom block that releases a power-up on its first head hit: a walking body mushroom for a
 * small player, or a fire mushroom when the player is big or big-fire. HasAction latches after
 * that hit so the block acts once. The spawn runs in nested tween callbacks, after the block has
 * gone up and come back down, and SetBrickDeath is called just before spawning.
 */
using UnityEngine;
using PathologicalGames;
using Rooster;
using DG.Tweening;

public class BlockMBody : ItemBase {
    private bool HasAction;    
    
    public void Action()
    {
        trans.DOMoveY(trans.position.y + Constants.BrickUp, 0.1f).SetEase(Ease.InSine).OnComplete(delegate {
            trans.DOMoveY(trans.position.y - Constants.BrickUp, 0.1f).OnComplete(delegate {
            	SoundTrack.MushRoomAppear();
                SetBrickDeath();                
                // The mushroom is spawned at the block's position and eased up 0.41 units over one
                // second. Physics is turned on and Move called only after that rise, so it emerges
                // from the block before it falls and walks.
                MushRoom mushRoom = PoolUtils.Spawn<MushRoom>( "[MushRoom]Body", trans.position, Quaternion.identity);
                mushRoom.trans.DOMoveY(mushRoom.trans.position.y + 0.41f, 1).SetEase(Ease.Linear).OnComplete(delegate {
                	mushRoom.rigid.isKinematic = false;
                    mushRoom.Move();
                });
            });
        });        
    }
    
    public void ActionFire()
    {
        SoundTrack.Bump();
        trans.DOMoveY(trans.position.y + Constants.BrickUp, 0.1f).SetEase(Ease.InSine).OnComplete(delegate {
            trans.DOMoveY(trans.position.y - Constants.BrickUp, 0.1f).OnComplete(delegate {
                SoundTrack.MushRoomAppear();
                SetBrickDeath();   
                Run.After( 0.02f, ()=>{
                    MushRoomFire mushRoom = PoolUtils.Spawn<MushRoomFire>( "[MushRoom]Fire", trans.position, Quaternion.identity);
                    // The fire mushroom rises 0.5 units over half a second and is activated only
                    // when that tween completes.
                    mushRoom.transform.DOMoveY(mushRoom.transform.position.y + 0.5f, 0.5f).SetEase(Ease.Linear).OnComplete(delegate {                	
                        mushRoom.Active();
                    });
                });
            });
        });        
    }

    public override void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag("PlayerHead") && !HasAction)
		{
            if (ControllerManager.player.IsBodyBig || ControllerManager.player.IsBodyBigFire)
            {
                ActionFire();
            }else
            {
                Action();
            }

            HasAction = true;
            EnemyTargetDead();
		}
	}
}

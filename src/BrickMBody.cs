/*
 * Picks the power-up by the player's size when the head hits the brick. A big or big-fire player
 * gets a fire mushroom, and any other body gets a body-growth mushroom. Both paths bump the brick,
 * play the sound, kill the brick and wait 0.02 s before spawning. HasAction makes the brick give
 * only one item.
 */
using DG.Tweening;
using UnityEngine;

public class BrickMBody : ItemBase
{
    private bool HasAction;

    public void Action()
    {
        trans.DOMoveY(trans.position.y + Constants.BrickUp, 0.1f).SetEase(Ease.InSine).OnComplete(() => {
            trans.DOMoveY(trans.position.y - Constants.BrickUp, 0.1f).OnComplete(()=> {
                SoundTrack.MushRoomAppear();
                SetBrickDeath();
                // The spawn waits 0.02 s after SetBrickDeath.
                Run.After(0.02f, () =>
                {
                    MushRoom mushRoom = Rooster.PoolUtils.Spawn<MushRoom>("[MushRoom]Body", trans.position, Quaternion.identity);
                    // The mushroom rises 0.41 units in one second as a kinematic body, then gets
                    // physics and walks right.
                    mushRoom.trans.DOMoveY(mushRoom.trans.position.y + 0.41f, 1f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        mushRoom.rigid.isKinematic = false;
                        mushRoom.Move();
                    });
                });
                
            });
        });
    }

    public void ActionFire()
    {
        trans.DOMoveY(trans.position.y + Constants.BrickUp, 0.1f).SetEase(Ease.InSine).OnComplete(() => {
            trans.DOMoveY(trans.position.y - Constants.BrickUp, 0.1f).OnComplete(() => {
                SoundTrack.MushRoomAppear();
                SetBrickDeath();
                Run.After(0.02f, () =>
                {
                    MushRoomFire mushRoom = Rooster.PoolUtils.Spawn<MushRoomFire>("[MushRoom]Fire", trans.position, Quaternion.identity);
                    // The fire mushroom rises 0.5 units in 0.5 s. MushRoomFire.OnEnable has made
                    // it kinematic with zero gravity, and Active then hands it to physics.
                    mushRoom.transform.DOMoveY(mushRoom.transform.position.y + 0.5f, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                    {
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
            // Both big forms take the fire branch, so a player who is already fire-powered still
            // gets a fire mushroom.
            if (ControllerManager.player.IsBodyBig || ControllerManager.player.IsBodyBigFire)
            {
                ActionFire();
            }
            else
            {
                Action();
            }
            HasAction = true;
            EnemyTargetDead();
        }
    }
 
}

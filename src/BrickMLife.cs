/*
 * Bumps the brick on a head hit, kills it and, after a 0.02 s delay, raises a life mushroom from
 * the pool that then walks right under physics. HasAction allows only one mushroom.
 */
using DG.Tweening;
using UnityEngine;

public class BrickMLife : ItemBase
{
    private bool HasAction;

    public void Action()
    {
        trans.DOMoveY(trans.position.y + Constants.BrickUp, 0.1f).SetEase(Ease.InSine).OnComplete(() => {
            trans.DOMoveY(trans.position.y - Constants.BrickUp, 0.1f).OnComplete(() =>
            {
                SoundTrack.MushRoomAppear();
                SetBrickDeath();
                Run.After(0.02f, () =>
                {
                    MushRoom mushRoom = Rooster.PoolUtils.Spawn<MushRoom>("[MushRoom]Life", trans.position, Quaternion.identity);
                    // Kinematic for the one-second, 0.41-unit rise, so the rise is not disturbed
                    // by gravity or collisions. Move then starts it moving.
                    mushRoom.trans.DOMoveY(mushRoom.trans.position.y + 0.41f, 1f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        mushRoom.rigid.isKinematic = false;
                        mushRoom.Move();
                    });
                });
                
            });
        });
    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("PlayerHead") && !HasAction)
        {
            Action();
            HasAction = true;
            EnemyTargetDead();
        }
    }

}

/*
 * Bumps the brick when hit from below, kills it and spawns a pooled star at its position. The star
 * rises out and then moves under physics. The HasAction latch keeps it to one star.
 */
using DG.Tweening;
using UnityEngine;

public class BrickStar : ItemBase
{
    private bool HasAction;

    public void Action()
    {
        trans.DOMoveY(trans.position.y + Constants.BrickUp, 0.1f).SetEase(Ease.InSine).OnComplete(() => {
            trans.DOMoveY(trans.position.y - Constants.BrickUp, 0.1f).OnComplete(() =>
            {
                SoundTrack.MushRoomAppear();
                SetBrickDeath();

                Star star = Rooster.PoolUtils.Spawn<Star>("Star", trans.position, Quaternion.identity);
                // The star rises 0.41 units over one second, then is made non-kinematic and moves.
                star.trans.DOMoveY(star.trans.position.y + 0.41f, 1f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    star.rigid.isKinematic = false;
                    star.Move();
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

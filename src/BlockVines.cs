/*
 * Bumps the block on a head hit and activates the assigned vines object once the block is back
 * down. This happens only once, because HasAction stays set.
 */
using DG.Tweening;
using UnityEngine;

public class BlockVines : ItemBase
{
    public GameObject vines;

    private bool HasAction;
    public void Action()
    {
        trans.DOMoveY(trans.position.y + Constants.BrickUp, 0.1f).SetEase(Ease.InSine).OnComplete(() => {
            // Sound and brick death happen at the top of the bump, before the 0.1 second return.
            SoundTrack.VineAppear();
            SetBrickDeath();
            trans.DOMoveY(trans.position.y - Constants.BrickUp, 0.1f).OnComplete(() =>
            {
                vines.SetActive(true);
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

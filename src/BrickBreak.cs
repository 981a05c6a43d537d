/*
 * Handles a head hit on a breakable brick. A small player only bumps it, and HasBreak is cleared
 * after the bump so the brick can be hit again. Any larger body plays the break sound, lifts the
 * brick, scatters four pooled fragments and then destroys the brick.
 */
using DG.Tweening;
using UnityEngine;

public class BrickBreak : ItemBase
{
    private bool HasBreak;

    public void Action()
    {
        SoundTrack.BrickBreak();
        trans.DOMoveY(trans.position.y + Constants.BrickUp, 0.06f).SetEase(Ease.InSine).OnComplete(() =>
        {
            // The fragments tilt by i*20 degrees (0, 20, 40 and 60). Each gets an integer push of
            // -50..49 sideways and 100..199 upward, plus a fixed spin.
            for (int i = 0; i < 4; i++)
            {
                Transform drop = Rooster.PoolUtils.Spawn("BrickDrop", trans.position, Quaternion.Euler(new Vector3(0, 0, i * 20)));
                Rigidbody2D dropBody = drop.GetComponent<Rigidbody2D>();
                dropBody.AddForce(new Vector2(Random.Range(-50, 50), Random.Range(100, 200)));
                dropBody.AddTorque(20f);

                // The brick is destroyed 0.03 seconds later. The fragments are separate pool
                // objects, and the pool takes them back after two seconds.
                Run.After(0.03f, () =>
                {
                    Destroy(gameObject);
                });

                Rooster.PoolUtils.Despawn(drop, 2f);
            }
        });
    }

    public void ActionSmall()
    {
        SoundTrack.Bump();
        trans.DOMoveY(trans.position.y + Constants.BrickUp, 0.1f).SetEase(Ease.InSine).OnComplete(() =>
        {
            trans.DOMoveY(trans.position.y - Constants.BrickUp, 0.1f).OnComplete(() =>
            {
                // Clearing the latch only after the brick returns blocks a second bump while the
                // first is still in motion.
                HasBreak = false;
            });

        });
    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("PlayerHead") && !HasBreak)
        {
            if (ControllerManager.player.IsBodySmall)
                ActionSmall();
            else
                Action();
            HasBreak = true;
            EnemyTargetDead();
        }
    }
}

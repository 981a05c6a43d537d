/*
 * Gives one coin per head hit until the count from Constants.NumberCoinInBrick runs out, then
 * kills the brick. HasCoin blocks new hits until the brick has finished bumping back down. Each
 * hit shows a pooled coin that pops up and falls back, and adds one coin and the score to the UI.
 */
using DG.Tweening;
using UnityEngine;

public class BrickCoin : ItemBase
{
    private int numberCoin;
    private bool HasCoin;
    public int score;

    void Start()
    {
        // The count is set in Start, so hits before Start would see zero and be ignored by the
        // numberCoin > 0 check.
        numberCoin = Constants.NumberCoinInBrick;
    }

    public void Action()
    {
        SoundTrack.Coin();
        trans.DOMoveY(trans.position.y + Constants.BrickUp, 0.1f).SetEase(Ease.InSine).OnComplete(() => {
            trans.DOMoveY(trans.position.y - Constants.BrickUp, 0.1f).OnComplete(() =>
            {
                HasCoin = false;
            });
            // The coin pop-up is spawned at the top of the bump. It rises 0.8 units in 0.15 s,
            // falls the same distance and is despawned.
            Transform coinTrans = Rooster.PoolUtils.Spawn("Coin", trans.position, Quaternion.identity);

            coinTrans.DOMoveY(coinTrans.position.y + 0.8f, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
            {
                coinTrans.DOMoveY(coinTrans.position.y - 0.8f, 0.15f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Rooster.PoolUtils.Despawn(coinTrans);
                });
            });
        });

        // The decrement and UI updates run right away, not after the tweens. For example, a count
        // of 3 reaches 0 on the third hit, and that hit kills the brick.
        numberCoin--;
        if (numberCoin == 0)
            SetBrickDeath();

        Rooster.SingletonGame<GameUIManager>.Instance.UpdateCoin(1);
        Rooster.SingletonGame<GameUIManager>.Instance.UpdateScore(score);
    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("PlayerHead") && numberCoin > 0 && !HasCoin)
        {
            HasCoin = true;
            Action();
            EnemyTargetDead();
        }
    }
}

/*
 * Collects the coin when the player or a collider tagged BrickBreak touches it. It plays the
 * sound, adds one coin, shows the score pop-up at its position and destroys itself.
 */
using UnityEngine;

public class Coin : ItemBase
{
    public int score;
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player") || col.CompareTag("BrickBreak"))
        {
            SoundTrack.Coin();
            Rooster.SingletonGame<GameUIManager>.Instance.UpdateCoin(1);
            HudText.ShowScore(trans,score);
            Destroy(gameObject);
        }
    }

    public override void OnDetected(PathologicalGames.TargetTracker source)
    {
    }
}

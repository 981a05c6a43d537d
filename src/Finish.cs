/*
 * Runs the end-of-level sequence the first time the player touches the flagpole. isFinish is
 * latched locally and on ControllerManager, the player controller gets Finish(false), and the
 * music gives way to the flagpole sound. The flag and the player then slide down together for 1.5
 * s. After that the stage-clear sound plays, Finish(true) runs, the player is destroyed and
 * Victory is called 3.61 s later. High score and level totals are submitted right away, without
 * waiting for the animations.
 */
using DG.Tweening;
using Holoville.HOTween.Path;
using System;
using UnityEngine;

public class Finish : ItemBase
{
    public Transform flag;
    public HOPath path;
    public Transform finishPoint;

    private bool isFinish;
    private void Start()
    {
        // Resizes the trigger to a 0.24 by 7 column, so contact anywhere along that height counts.
        boxcollider2D.size = new Vector2(0.24f, 7f);
    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player") && !isFinish) {
            isFinish = true;
            Rooster.SingletonGame<ControllerManager>.Instance.isFinish = true;
            ControllerManager.player.GetPlayerController2D.Finish(false, null);
            Rooster.SoundManager.Instance.StopAllMusic();
            Rooster.SoundManager.Instance.PlaySound("smb_flagpole");

            // The path points are applied relative to the flag's current position.
            flag.DOPath(path.Points, 1.5f, PathType.Linear, PathMode.Ignore, 10, Color.green).SetRelative().OnComplete(() => {
                SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("win");
                Rooster.SoundManager.Instance.StopAllMusic();
            });

            // This runs at the same time as the flag tween, both lasting 1.5 s; it brings the
            // player down to finishPoint's height.
            ControllerManager.player.transform.DOMoveY(finishPoint.position.y,1.5f).OnComplete(()=> {
                Rooster.SoundManager.Instance.PlaySound("smb_stage_clear");
                // The player object is destroyed inside the controller's completion callback. The
                // Victory delay is scheduled from that same callback.
                ControllerManager.player.GetPlayerController2D.Finish(true, () => {
                    Destroy(ControllerManager.player.gameObject);
                    Run.After(3.61f, () =>
                    {
                        Rooster.SingletonGame<LevelManager>.Instance.Victory();
                    });
                });
            });


            Rooster.SingletonGame<Rooster.GPSManager>.Instance.PutTotalHighScore();
            Rooster.SingletonGame<Rooster.GPSManager>.Instance.PutTotalLevel();
        }
    }
}

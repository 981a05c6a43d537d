using DG.Tweening;
using Holoville.HOTween.Path;
using UnityEngine;

public class EnemyTree : EnemyController {
    public Transform body;
    public LayerMask layerMask;
    public bool IsRandomSpeed;

    
    private HOPath path;
    private Tweener tween;
    private void Start() {
        path = body.GetComponent<HOPath>();
        // The second argument is the duration in seconds, so a larger speed moves slower;
        // IsRandomSpeed picks a value from speed to speed + 1 once, at Start.
        tween =  body.DOPath(path.Points, IsRandomSpeed ? Random.Range(speed, speed + 1): speed, PathType.Linear, PathMode.Ignore, 10, Color.green).
                         OnStepComplete(() => {
                             // A zero timeScale holds the tween at the end point while it still
                             // counts as playing, so the Update check does not restart it.
                             tween.timeScale = 0f;
                             Rooster.Run.After(2f, () => { tween.timeScale = 1f; });
                         }).
                         SetRelative().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
       

    }

    private void Update() {
        
        LineCastHelper.CreateLine(trans.position.x - 0.5f, trans.position.y + 0.8f,
                                  trans.position.x + 0.5f, trans.position.y + 0.8f, layerMask, (ray) => {

                                      if (ray.collider != null) {
                                          if (tween.IsPlaying()) {
                                              Stop();
                                          }
                                      } else {
                                          if (!tween.IsPlaying()) {
                                              Play();
                                          }
                                      }
                                  }, true);
    }

    public void Stop() {
        tween.Pause();
    }
    
    public void Play() {
        tween.Play();
    }

    public override void Hurt(GameObject go) {
     
        HP -= ControllerManager.player.damage;
        if (HP <= 0 && !IsDeath) {
            SoundTrack.EnemyDeathKick();
            IsDeath = true;
            trans.DOKill();
            // Destroy takes effect at the end of the frame, so the effect and score below still
            // read this transform.
            Destroy(gameObject);
            Rooster.SingletonGame<EffectManager>.Instance.EnemyDeath(trans);
            AnoDrop();
        }
    }
}

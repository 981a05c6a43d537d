/*
 * Walker like the hedgehog, whose death depends on the source of the fatal hit.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class EnemyMushRoom : EnemyController {
    public bool rewalk;
    public GameObject head;
    
    private void Start() {
       
    }

    public void Move() {
        if (!IsMove) {
            StartCheckMove();
            if (rewalk) {
                StartCheckRay();
            }
            IsMove = true;
        }
    }
    
    public override void Hurt(GameObject go) {
        if (go.GetComponent(typeof(AreaDeath))) {
            IsAreaDeath = true;
        }
        HP -= ControllerManager.player.damage;
        
        if (HP <= 0 && !IsDeath) {
            IsDeath = true;
            head.SetActive(false);
            // Bullets, items or a protected player kick it off screen; any other fatal hit, such
            // as a stomp, plays its Death clip and freezes it in place.
            if (go.GetComponent(typeof(BulletPlayer)) || go.GetComponent(typeof(ItemBase)) || ControllerManager.player.IsProtected) {
                SoundTrack.EnemyDeathKick();
                DropDeath();
            } else {
                SoundTrack.EnemyDeathStomp();
                PlayAnimation("Death");
                DeactiveRigid();
            }
            SingletonGame<EffectManager>.Instance.EnemyDeath(trans);
            // Both death paths destroy the object after timeDeath.
            Destroy(gameObject, timeDeath);
        }
    }
}

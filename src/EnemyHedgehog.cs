/*
 * Walker that patrols once Move is called, with rewalk adding a turn at ledges. Lethal damage
 * tumbles it off and destroys it after timeDeath.
 */
using DG.Tweening;
using UnityEngine;
using Rooster;

public class EnemyHedgehog : EnemyController {
    public bool rewalk;
    
    
    
    public void Move() {
        // IsMove makes repeat calls harmless, so the coroutines are not started twice.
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
            SoundTrack.EnemyDeathKick();
            IsDeath = true;
            DropDeath();
            Destroy(gameObject, timeDeath);
            
        }
    }
}

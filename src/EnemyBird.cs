/*
 * Lowers the bird's HP by the player's damage and notes AreaDeath hits. On first reaching zero it
 * hides its head, drops and is destroyed.
 */
using UnityEngine;

public class EnemyBird : EnemyController {
    public GameObject head;
    
    public override void Hurt(GameObject go) {
        if (go.GetComponent(typeof(AreaDeath))) {
            IsAreaDeath = true;
        }
        HP -= ControllerManager.player.damage;
        
        if (HP <= 0 && !IsDeath) {
            SoundTrack.EnemyDeathKick();
            IsDeath = true;
            head.SetActive(false);
            DropDeath();
            Destroy(gameObject, timeDeath);
        }
    }
}

/*
 * Boss whose Action starts two endless loops: one jumps at random intervals, and one fires a
 * pooled bullet leftward from gunTip. Both loops stop when it dies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rooster;
using DG.Tweening;

public class EnemyBoss : EnemyController {
   

    public float timeMin;
    public float timeMax;
    public Transform gunTip;
    
    public void Action() {
        StartCoroutine("StartAction");
        StartCoroutine("StartShoot");
    }

    IEnumerator StartAction() {
        while (true) {
            yield return new WaitForSeconds(Random.Range(timeMin, timeMax));
            Jump();
        }
    }

    IEnumerator StartShoot() {
        while (true) {
            // Shots use the jump window shifted one second earlier; for example, timeMin 3 and
            // timeMax 5 give a shot every 2 to 4 seconds.
            yield return new WaitForSeconds(Random.Range(timeMin - 1, timeMax - 1));
            Shoot();
        }
    }

    public void Jump() {
        rigid.AddForce(new Vector2(0, 100f));
        rigid.velocity = new Vector2(0f, 3f);
    }
    
    public void Shoot() {
        BulletBoss bullet = PoolUtils.Spawn<BulletBoss>("BulletBoss", gunTip.position, Quaternion.identity);
        bullet.Move(DirectionEnum.Left);
    }

   
    public override void Hurt(GameObject go) {

        // A death area kills outright, whatever HP remains.
        if (go.GetComponent(typeof(AreaDeath))) {
            IsAreaDeath = true;
            Death();
            return;
        }
        HP -= ControllerManager.player.damage;
        if (HP <= 0) {
            Death();
        }
    }

    void Death() {
        // The IsDeath guard keeps repeated lethal hits from scheduling a second destroy or drop.
        if (!IsDeath) {
            IsDeath = true;
            StopCoroutine("StartAction");
            StopCoroutine("StartShoot");
            
            Run.After(timeDeath, () => {
                Destroy(gameObject);
            });
            DropDeath();
        }
    }
}

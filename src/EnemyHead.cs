/*
 * Hit zone on an enemy's child: a player bullet entering it hurts the parent EnemyController and
 * is then destroyed.
 */
using UnityEngine;

public class EnemyHead : Rooster.MonoBase {
    public override void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("BulletPlayer")) {
            transform.parent.GetComponent<EnemyController>().Hurt(col.gameObject);
            col.GetComponent<BulletPlayer>().DestroyBullet();
        }
    }
}

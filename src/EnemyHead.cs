using UnityEngine;

public class EnemyHead : Rooster.MonoBase {
    public override void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("BulletPlayer")) {
            col.transform.parent .GetComponent<EnemyController>().Hurt(null);
            col.GetComponent<BulletPlayer>().DestroyBullet();
        }
    }
}

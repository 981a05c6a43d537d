/*
 * Pooled bullet built on the enemy base. Move sets its heading and schedules a despawn, Update
 * flies it straight, and a hit turns it into falling debris.
 */
using UnityEngine;
using Rooster;

public class EnemyGunBullet : EnemyController, IBullet {
   
    private DirectionEnum _direction;

    /// <summary>
    /// Resets physics and death state, because pooled instances keep them from their last use.
    /// </summary>
    public override void OnEnable() {
     
        rigid.isKinematic = true;
        rigid.gravityScale = 0;
        boxcollider2D.enabled = true;
        IsDeath = false;
    }

    public void Move(DirectionEnum direction) {
        _direction = direction;
        Flip(direction);
        PoolUtils.Despawn(trans, 3);
    }

    void Update() {
        if (!IsDeath) {
            if (_direction == DirectionEnum.Left) {
                trans.Translate(Vector3.left * speed * Time.deltaTime);
            } else {
                trans.Translate(Vector3.right * speed * Time.deltaTime);
            }
        }
    }


    public override void Hurt(GameObject go) {
        if (go.GetComponent(typeof(AreaDeath))) {
            IsAreaDeath = true;
        }
        if (!IsDeath) {
            SoundTrack.EnemyDeathKick();
            IsDeath = true;
            rigid.isKinematic = false;
            rigid.gravityScale = 1;
            boxcollider2D.enabled = false;
            // After a hit, it falls under gravity and is despawned three seconds later.
            PoolUtils.Despawn(trans, 3);
            AnoDrop();
        }
    }
    
    public void DestroyBullet() {
        SingletonGame<EffectManager>.Instance.Explosion(trans);
        PoolUtils.Despawn(trans);
    }
}

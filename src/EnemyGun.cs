/*
 * Stationary turret that, once Action is called, fires pooled bullets every fireRate seconds
 * toward its configured direction.
 */
using Rooster;
using UnityEngine;

public class EnemyGun : EnemyController {
    public DirectionEnum directionBullet;
    public Transform gunTipLeft;
    public Transform gunTipRight;
    
    /// <summary>
    /// Starts at zero, so the first shot comes on the first Update after Action.
    /// </summary>
    private float nextFire;
    private bool IsFire;
    public float fireRate = 1f;

    public void Action() {
        IsFire = true;
    }

    void Update() {
        if (IsFire) {
            if (Time.time >= nextFire) {
                // The next shot is timed from the current time, so frame lateness is not made up;
                // for example, fireRate 1 at 10.02 gives 11.02.
                nextFire = Time.time + fireRate;
                Fire();
            }
        }
    }

    public void Fire() {
        // Random fires both ways at once rather than choosing a side.
        if (directionBullet == DirectionEnum.Random) {
            EnemyGunBullet bullet = PoolUtils.Spawn<EnemyGunBullet>("BulletGun", gunTipLeft.position, Quaternion.identity);
            bullet.Move(DirectionEnum.Left);
            EnemyGunBullet bullet2 = PoolUtils.Spawn<EnemyGunBullet>("BulletGun", gunTipRight.position, Quaternion.identity);
            bullet2.Move(DirectionEnum.Right);
        }
        else if (directionBullet == DirectionEnum.Left) {
            EnemyGunBullet bullet = PoolUtils.Spawn<EnemyGunBullet>("BulletGun", gunTipLeft.position, Quaternion.identity);
            bullet.Move(DirectionEnum.Left);
        } else if (directionBullet == DirectionEnum.Right) {
            EnemyGunBullet bullet = PoolUtils.Spawn<EnemyGunBullet>("BulletGun", gunTipRight.position, Quaternion.identity);
            bullet.Move(DirectionEnum.Right);
        }
    }


 
   
    public override void Hurt(GameObject go) {
        
    }
}

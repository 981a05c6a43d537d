/*
 * Singleton holding inspector-assigned effect prefabs. Callers pass a transform, and the matching
 * method spawns that prefab from the pool at the transform's position with no rotation.
 */
using UnityEngine;
using Rooster;

public class EffectManager : SingletonGame<EffectManager>
{    
    public Transform enemyDeath;
    public Transform eatStar;    
    public Transform eatMushRoom;
    public Transform playerDeath;
    public Transform explosion;
    public Transform lostMushRoom;
    public Transform downPiper;
    
    public void EnemyDeath(Transform trans)
    {
        PoolUtils.Spawn(enemyDeath, trans.position, Quaternion.identity);
    }
    
    public void EatStar(Transform trans)
    {
        PoolUtils.Spawn(eatStar, trans.position, Quaternion.identity);
    }
    
    public void EatMushRoomBody(Transform trans)
    {
        PoolUtils.Spawn(eatMushRoom, trans.position, Quaternion.identity);
    }
    
    public void EatMushRoomLife()
    {
    }
    
    public void PlayerDeath(Transform trans)
    {
    }    
    
    public void Explosion(Transform trans)
    {
        PoolUtils.Spawn(explosion, trans.position, Quaternion.identity);
    }
    
    public void LostMushRoom(Transform trans)
    {
    }
    
    public void DownPipe(Transform trans)
    {
        // The pipe effect appears half a unit above the given transform. The two-argument Vector3
        // constructor leaves z at 0 rather than copying the transform's z.
        PoolUtils.Spawn(downPiper, new Vector3( trans.position.x, trans.position.y + 0.5f ), Quaternion.identity);
    }
    
    public void EatCoin()
    {
    }    
}

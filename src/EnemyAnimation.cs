/*
 * Serializable set of animation choices for each enemy state; walk has no initializer, so it
 * defaults to the enum value zero.
 */
using UnityEngine;

[System.Serializable]
public class EnemyAnimation {
    public AnimationEnemyEnum walk;
    public AnimationEnemyEnum jump = AnimationEnemyEnum.Jump;
    public AnimationEnemyEnum idle = AnimationEnemyEnum.Idle;
    public AnimationEnemyEnum attack = AnimationEnemyEnum.Attack;
    public AnimationEnemyEnum death = AnimationEnemyEnum.Death;
}

/// <summary>
/// Lists the enemy animation states: walk, jump, idle, attack and death.
/// </summary>
public enum AnimationEnemyEnum
{
    Walk,
    Jump,
    Idle,
    Attack,
    Death
}

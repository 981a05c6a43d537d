/// <summary>
/// Tag name constants. They include Unity's built-in Untagged and cover player parts such as the
/// head and leg, enemies, bullets from each side and pickups. They also cover terrain such as
/// one-way ground, bridges and vines, and markers like the begin point, gate, camera clamp and
/// death area. Every value equals its field name, unlike several PoolTags entries.
/// </summary>
public class Tags
{
    public const string BeginPoint = "BeginPoint";
    public const string AttackBox = "AttackBox";
    public const string OneWayGround = "OneWayGround";
    public const string BrickBreak = "BrickBreak";
    public const string PlayerHead = "PlayerHead";
    public const string EnemyHead = "EnemyHead";
    public const string Player = "Player";
    public const string Enemy = "Enemy";
    public const string Coin = "Coin";
    public const string CameraClamp = "CameraClamp";
    public const string Untagged = "Untagged";
    public const string BulletPlayer = "BulletPlayer";
    public const string EnemyTree = "EnemyTree";
    public const string MushRoomBody = "MushRoomBody";
    public const string MushRoomLife = "MushRoomLife";
    public const string Star = "Star";
    public const string BulletEnemy = "BulletEnemy";
    public const string PlayerLeg = "PlayerLeg";
    public const string Bridge = "Bridge";
    public const string VinesPoint = "VinesPoint";
    public const string Gate = "Gate";
    public const string DownVines = "DownVines";
    public const string EnemyGun = "EnemyGun";
    public const string AreaDeath = "AreaDeath";
}

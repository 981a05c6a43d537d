/// <summary>
/// String constants for players, coins, mushrooms, bullets, enemies and hud text; several differ
/// from same-named Tags values, such as MushRoomBody.
/// </summary>
public class PoolTags
{
    public const string Player = "Mario";
    public const string Coin = "Coin";
    public const string BrickDrop = "BrickDrop";
    public const string MushRoomBody = "[MushRoom]Body";
    public const string MushRoomLife = "[MushRoom]Life";
    public const string Star = "Star";
    public const string BulletGun = "BulletGun";
    public const string Hedgehog = "[Enemy]Hedgehog";
    public const string HudText = "HudText";
    public const string BulletBoss = "BulletBoss";
}

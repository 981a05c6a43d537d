/// <summary>
/// Shared gameplay numbers (coins per brick, brick rise, mushroom speed, free coins) and two
/// identifier strings.
/// </summary>
public class Constants
{
    public const int NumberCoinInBrick = 10;
    public const float BrickUp = 0.15f;
    public const float SpeedMushRoom = 1.1f;
    public const string BrickDeath = "BrickDeath";
    public const string PackageName = "com.fenvorix.superbrosadventures";
    public const int FreeCoin = 100;
}

/// <summary>
/// Scene name constants; LoadingScene holds "LoadingGameScene", not "LoadingScene".
/// </summary>
public class SceneGame
{
	public const string MenuScene = "MenuScene";
	public const string LevelScene = "LevelScene";
	public const string MapScene = "MapScene";
	public const string MainGameScene = "MainGameScene";
	public const string LoadingScene = "LoadingGameScene";
}

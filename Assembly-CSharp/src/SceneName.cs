/// <summary>
/// 场景名; the names are the scene names in the build (loaded as SceneName.X.ToString()).
/// </summary>
public enum SceneName
{
    /// <summary>
    /// 大厅: the game's one scene after start-up; every screen is a view in it.
    /// </summary>
    Lobby,
}

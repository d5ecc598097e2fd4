using Common;

/// <summary>
/// The game's texts in the configured language. LiveStartup starts it once the resource bundles
/// have loaded, before the lobby: Init loads the Language table (Config/Language) that every
/// Language text and Language.GetText read.
/// </summary>
public class I18NLanguage : Singleton<I18NLanguage>
{
    public void Init()
    {
        Language.Init();
    }
}

/// <summary>
/// Holds resource path constants for audio; its one entry names the main background music loop.
/// </summary>
public static class AudioResConsts
{
    #region 音乐
    public const string Main_Bgm_Loop = "Art/Music/MainBgm_loop";      //主界面随机背景音乐

    #endregion

}

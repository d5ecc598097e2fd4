using Common;
using AppCore.Common;
using AppCore;


/// <summary>
/// !!!只处理 客户端 和 UI 确切相关的 !!!
/// 纯数据 和 业务逻辑部分放在FightManager
/// </summary>
public class FightController : Singleton<FightController>
{
    public void Init()
    {
        FightManager fightManager = Singleton<FightManager>.Instance;
        fightManager.OnBeforeNotifyQuitFight += OnBeforeNotifyQuitFight;
    }

    public void UnInit()
    {
        FightManager fightManager = Singleton<FightManager>.Instance;
        fightManager.OnBeforeNotifyQuitFight -= OnBeforeNotifyQuitFight;
    }

    /// <summary>
    /// 退出战斗网络包收到后 ，后续处理
    /// </summary>
    void OnBeforeNotifyQuitFight(FightManager fightManager)
    {
        GameMusic.GetInstance().Play("Art/Music/MainBgm_loop");
    }
}

/*
 * Unlocks the competition map once the player's best score reaches the configured threshold,
 * saving the flag and showing an unlock view.
 */
using UnityEngine;
using Common;
using AppCore;

public class UnlockAchievementCheck : Singleton<UnlockAchievementCheck>
{
    public void Check()
    {
        var setting = PlayerSettings.Instance.Settings;
        // The saved flag skips later checks, so the view shows once; e.g. threshold 1000 and best
        // 1000 unlocks.
        if(!setting.CompetitionMapUnlocked)
        {
            var misc = ConfigManager.Instance.Get<Models.Misc>("Misc.json");
            var score = PlayerManager.Instance.MyPlayer.MaxScore;
            if(score >= misc.ScoreOfMatchFight)
            {
                setting.CompetitionMapUnlocked = true;
                PlayerSettings.Instance.Save();
                UIViewManager.ShowView("UIUnlockAchievementView", null, null, false);
            }
        }     
    }
}

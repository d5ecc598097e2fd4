/*
 * Popup view that lists the child achievements under one parent achievement. It listens to the
 * manager's award event while open, subscribing when opening starts and unsubscribing when closing
 * starts. When opening completes it refreshes from the parent stored by the last Refresh call.
 * Refresh frees the current rows to the pool, gathers the child records of that parent, sorts them
 * by Order and allocates one UIAchivChildItem row for each.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;
using Models;
using AppCore;
using Common;

public class UIAchivChildView : UIBaseView
{
    public const string VIEW_NAME = "UIAchivChildView";
    public UIAchivItem m_ParentItem;
    public GameObject m_ChildRoot;
    public UIParticleMask m_Mask;
    
    private AchievementDefine m_Parent;

    protected override void DoOpenStart()
    {
        base.DoOpenStart();

        AchievementManager.Instance.OnTakeAward += OnTakeAward;
    }
    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();

        // Relies on m_Parent from an earlier Refresh; UIAchivItem.OnClick calls Refresh right
        // after ShowView.
        Refresh(m_Parent);
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();

        AchievementManager.Instance.OnTakeAward -= OnTakeAward;
    }

    /// <summary>
    /// Answers a TakeAward request made by UIAchivAward. It hides the waiting indicator and shows
    /// the error hint. On code 0 it redraws the rows and shows the awards of the achievement that
    /// paid out.
    /// </summary>
    private void OnTakeAward(AchievementManager arg1, int Error, AchievementDefine define)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);
        if(Error == 0)
        {
            Refresh(m_Parent);        
        
            UIAwardView.ShowAwardView(PlayerManager.Instance.MyPlayer.AchievementRecords[define.Name].Define.Awards, Language.GetAward);      
        }
    }

    public override void Display()
    {
        base.Display();
    }
    public void Refresh(AchievementDefine Parent)
    {
        m_Parent = Parent;
        m_ParentItem.Refresh(Parent);

        // Frees child 0 again and again until the root reports no children.
        while (m_ChildRoot.transform.childCount > 0)
        {
            AppCore.Common.GameObjectPool.Free(m_ChildRoot.transform.GetChild(0).gameObject);
        }
        var rules = PlayerManager.Instance.MyPlayer.AchievementRecords;    
        var list = ListPool<AchievementRecord>.Instance.Rent();
        
        foreach (var item in rules)
        {
            if (item.Value.Define.Type == AchievementType.Child &&
                item.Value.Define.ParentAchievement == Parent.Name)
            {
                list.Add(item.Value);
            }     
        }

        list.Sort((x, y) =>
        {
            return x.Define.Order.CompareTo(y.Define.Order);
        });

        for(int i = 0;i < list.Count;++i)
        {
            var child = AppCore.Common.GameObjectPool.Allocate(UIAchivChildItem.RES_NAME, null, true).GetComponent<UIAchivChildItem>();       child.gameObject.SetActive(true);
            
            child.Refresh(list[i].Define);
            child.transform.SetParent(m_ChildRoot.transform);
            child.transform.localScale = Vector3.one;
            child.transform.localPosition = Vector3.zero;
        }
        ListPool<AchievementRecord>.Instance.Return(list);
        m_Mask.Change();
    }
}

/*
 * Monthly sign-in calendar shown seven days to a page, plus a row of cumulative-reward boxes. On
 * open, the view subscribes to SignedinManager's award events, jumps to the page that holds today
 * and draws it. Once the open completes, the boxes are drawn and today's award is claimed
 * automatically if it has not been taken. Award responses hide the Waiting overlay, show the
 * awards and redraw the parts affected. The next and previous buttons move one page, and
 * RefreshItems hides them at either end.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 每日签到界面
/// </summary>
public class UISignedinView : UIBaseView
{
    public const string VIEW_NAME = "UISignedinView";
    /// <summary>
    /// 签到项数组
    /// 顺序即签到的天数
    /// </summary>
    public UISignedinItem[] m_Items;
    /// <summary>
    /// 签到次数统计
    /// </summary>
    public Slider m_Slider;
    /// <summary>
    /// 下一个礼包
    /// </summary>
    public Button m_btnNext;
    /// <summary>
    /// 上一个
    /// </summary>
    public Button m_btnPre;
    /// <summary>
    /// 日历
    /// </summary>
    public Text m_labTitle;
    /// <summary>
    /// 当前页码
    /// 从 0开始
    /// </summary>
    private int m_CurPageIndex;
    public UISignedinBox[] m_Boxes;
    /// <summary>
    /// 界面打开
    /// </summary>
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        SignedinManager.Instance.OnTakeAward += OnTakeAward;
        SignedinManager.Instance.OnTakeAccAward += OnTakeAccAward;
        // Days start at 1, so day 15 gives (15 - 1) / 7 = 2, the page for days 15 to 21.
        int today = SignedinManager.Instance.Today;
        // 显示当前页
        m_CurPageIndex = (today - 1) / 7;
        // 定义页码
        this.RefreshItems(m_CurPageIndex);
    }
    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        // 刷新宝箱
        this.RefreshBox();
        int today = SignedinManager.Instance.Today;
        // The handlers were attached in DoOpenStart, so the response to this automatic claim
        // reaches OnTakeAward.
        if (!PlayerManager.Instance.MyPlayer.GetSignedinAwardState(today))
        {
            int errorCode = SignedinManager.Instance.TakeAward();
            HintUtility.ShowHintAtErrorCode(errorCode);
            if (errorCode == (int)ErrorCode.Success)
            {
                Waiting.Show();
            }
        }
    }
    /// <summary>
    /// 界面关闭
    /// </summary>
    protected override void DoCloseStart()
    {
        base.DoCloseStart();
        SignedinManager.Instance.OnTakeAward -= OnTakeAward;
        SignedinManager.Instance.OnTakeAccAward -= OnTakeAccAward;
    }
    private void OnTakeAccAward(AppCore.SignedinManager arg1, int Code, Models.AccSignedinAward Award)
    {
        HintUtility.ShowHintAtErrorCode(Code);
        Waiting.Hide();
        // A cumulative award redraws only the boxes; the day items stay as they were drawn.
        if (Code == (int)ErrorCode.Success)
        {
            UIAwardView.ShowAwardView(Award.Awards, Language.GetAward);
            this.RefreshBox();
        }
    }
    /// <summary>
    /// 响应接受签到礼包操作
    /// </summary>
    private void OnTakeAward(AppCore.SignedinManager arg1, int Code, Models.SignedinAward Award)
    {
        HintUtility.ShowHintAtErrorCode(Code);
        Waiting.Hide();
        if (Code == (int)ErrorCode.Success)
        {
            UIAwardView.ShowAwardView(Award.Award, Language.GetAward);
            this.RefreshItems(m_CurPageIndex);
            this.RefreshBox();
        }
    }
    /// <summary>
    /// 刷新宝箱
    /// </summary>
    private void RefreshBox()
    {
        // Box i is filled from GetAccAward(i), so the order of the boxes follows the manager's
        // cumulative award indices.
        for (int i = 0; i < m_Boxes.Length; i++)
        {
            AccSignedinAward award = SignedinManager.Instance.GetAccAward(i);
            m_Boxes[i].Refresh(award, i);
        }
    }
    /// <summary>
    /// 刷新
    /// </summary>
    private void RefreshItems(int PageIndex)
    {
        Player player = PlayerManager.Instance.MyPlayer;
        // The progress bar is signed-in days divided by MaxDays; for example, 10 of 30 gives about
        // 0.33.
        this.m_Slider.value = (float)player.SignedinDays / (float)SignedinManager.Instance.MaxDays;
        this.m_labTitle.text = string.Format(Language.SignedinTitle, SignedinManager.Instance.Month.ToString());
        int max = SignedinManager.Instance.MaxDays;
        // count is the last page index. MaxDays 31 gives 31 / 7 - 1 = 3, plus one for the
        // remainder, making 4, so pages run from 0 to 4. Next is shown only on pages below count.
        int count = max / 7 - 1;
        if (max % 7 > 0)
        {
            count++;
        }
        // 是否是最后一页
        this.m_btnNext.gameObject.SetActive(PageIndex < count);
        // 是否是第一页
        this.m_btnPre.gameObject.SetActive(PageIndex > 0);
        // 刷新文本和按钮
        for (int i = 0; i < this.m_Items.Length; i++)
        {
            // Every slot is cleared first, so the slots past a short last page stay empty.
            m_Items[i].Clear();
        }
        //  当前页签到项是否显示                
        int now = SignedinManager.Instance.Today;
        int StartDay;
        int EndDay;
        StartDay = PageIndex * 7 + 1; //签到数据从 1开始
        EndDay = StartDay + 6;
        // Pages after index 3 take only the leftover days. With MaxDays 31, page 4 has StartDay 29
        // and EndDay 29 + 3 - 1 = 31.
        if (PageIndex > 3)
        {
            EndDay = StartDay + max % 7-1;
        }
        // index advances only for days that have an award, so the filled slots stay together.
        // m_Items needs at least seven entries for a full page.
        int index = 0;
        for (int i = StartDay; i <= EndDay; i++)
        {
            SignedinAward award = SignedinManager.Instance.GetAward(i);
            if (award != null)
            {
                m_Items[index].Refresh(award, PlayerManager.Instance.MyPlayer.GetSignedinAwardState(i),i, now);
                index++;
            }else
            {
                Debug.Log("award is null i :" + i);
            }
        }
    }
    #region 事件响应
    /// <summary>
    /// 点击下一个礼包
    /// </summary>
    public void OnClickNext()
    {
        // The page bounds are kept by RefreshItems, which hides this button on the last page.
        this.m_CurPageIndex += 1;
        this.RefreshItems(this.m_CurPageIndex);
    }
    /// <summary>
    /// 点击上一个礼包
    /// </summary>
    public void OnClickPre()
    {
        this.m_CurPageIndex -= 1;
        this.RefreshItems(this.m_CurPageIndex);
    }
    #endregion
    public override void Display()
    {
        base.Display();
    }
}

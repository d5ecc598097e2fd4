/*
 * Renders one mission record as a list row and lets the player claim its award. Refresh maps the
 * record's state to a background sprite, status text and colour. It shows progress as text and on
 * a slider, and fills the award slots either from the define's award list or from a single award
 * icon. A timer made in Start calls Refresh on the stored record on each tick. OnDisable pauses
 * that timer and OnEnable resumes it, and it is destroyed in OnDestroy or just before the app
 * exits. OnClickTake sends the claim, and UIMissionView's OnTakeMissionAward handler later hides
 * the waiting indicator that a successful request shows.
 */
using System;
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class UIMissionItem : MonoBehaviour
{
    public Image m_imgBG;
    /// <summary>
    /// m_BGSprites and m_BtnTextColors are both indexed 0 to 2 by Refresh: 0 for Finished, 1 for
    /// Locked and Unlocked, and 2 for Taken. Each therefore needs at least three entries.
    /// </summary>
    public Sprite[] m_BGSprites;
    /// <summary>
    ///  完成采集任务时，按钮上的文字颜色
    /// </summary>
    public Color[] m_BtnTextColors;

    public Text m_labDesc;
    public Slider m_Slider;
    public Text m_labState;
    public Text m_labCount;
    public Button m_btnTake;
    /// <summary>
    /// Each button's parent acts as its slot and is shown or hidden. The icon Image sits under the
    /// button's first child and the amount Text anywhere below the button. m_Effects is indexed in
    /// step with these buttons, so it needs an entry for every slot that gets shown.
    /// </summary>
    public Button[] m_btnAwards;
    public GameObject[] m_Effects;
    public SpriteAtlas m_SA;
    public Image m_imgHint;
    
    MissionDefine m_MD;
    /// <summary>
    /// UIMissionPage reads this to match rows to records by reference when it reorders rows.
    /// </summary>
    public MissionRecord m_Record;
    public int m_TimerInterval = 1000;
    ITimer m_Timer;

    
    public static string RES_NAME = "Views/Mission/PFBMissionItem";

    private void Start()
    {
        // OnEnable runs before the first Start, when no timer exists yet, so the timer is switched
        // on here instead.
        if (m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.Unity);
            m_Timer.Interval = m_TimerInterval;
            m_Timer.OnTick += OnTick;
            m_Timer.Active = true;

            // Subscribed only when the timer is created, and removed again in OnDestroy.
            App.Instance.OnBeforeExit += OnBeforeExit;
        }
    }


    private void OnEnable()
    {
        if (m_Timer != null)
        {
            m_Timer.Active = true;
        }
    }

    /// <summary>
    /// Re-renders the stored record so state and progress changes show while the row is open.
    /// Before the first Refresh, m_Record is null and Refresh returns at once.
    /// </summary>
    private void OnTick(ITimer obj)
    {
        Refresh(m_Record);
    }

    private void OnDisable()
    {
        if (m_Timer != null)
        {
            m_Timer.Active = false;
        }
    }

    public void Refresh(MissionRecord Record)
    {
        if (Record == null)
        {
            return;
        }
        // Stored so that timer ticks re-render the latest record. m_MD is what OnClickTake and
        // OnClickAward read.
        m_Record = Record;
        m_MD = m_Record.Define;

        m_labDesc.text = m_MD.DisplayName;

        // States outside the four cases leave an empty label in black and keep the previous
        // background sprite.
        string msg = "";
        Color c = Color.black;
        m_imgHint.gameObject.SetActive(Record.State == MissionState.Finished);
        // The take button's own image is hidden by default and turned back on only in the Finished
        // case.
        m_btnTake.GetComponent<Image>().enabled = false;
        switch (Record.State)
        {

            case MissionState.Finished:
                m_imgBG.sprite = m_BGSprites[0];
                msg = Language.MissionStateFinished;
                m_btnTake.GetComponent<Image>().enabled = true;
                c = m_BtnTextColors[0];
                break;
            case MissionState.Locked:
                c = m_BtnTextColors[1];
                m_imgBG.sprite = m_BGSprites[1];
                msg = Language.MissionStateLocked;
                break;
            case MissionState.Taken:
                c = m_BtnTextColors[2];
                m_imgBG.sprite = m_BGSprites[2];
                msg = Language.MissionStateTaken;
                break;
            case MissionState.Unlocked:
                m_imgBG.sprite = m_BGSprites[1];
                c = m_BtnTextColors[1];
                msg = Language.MissionStateUnlocked;
                break;
        }
        m_labState.text = msg;
        m_labState.color = c;
        m_labCount.text = string.Format(Language.MissionProcess, Record.Progress, m_MD.MaxProgress);


        // The float cast makes this a fractional division; for example, progress 3 with
        // MaxProgress 5 sets the slider to 0.6.
        m_Slider.value = (float)Record.Progress / m_MD.MaxProgress;

        // Only a Finished mission can be claimed. The award effects below are shown exactly when
        // this flag is true.
        m_btnTake.interactable = (Record.State == MissionState.Finished);

        // Without a single award icon, one slot is filled per entry in m_MD.Awards, up to the
        // number of buttons, and surplus slots are hidden. For example, with 2 awards and 4
        // buttons, slots 0 and 1 show each award's icon and amount, and slots 2 and 3 are hidden.
        if (string.IsNullOrEmpty(m_MD.AwardIcon))
        {
            for (int i = 0; i < m_btnAwards.Length; i++)
            {
                if (i < m_MD.Awards.Length)
                {
                    Misc.SetActive(m_btnAwards[i].gameObject.transform.parent, true);
                    var img = m_btnAwards[i].transform.GetChild(0).GetComponentInChildren<Image>();
                    var art = DefineManager.Instance.GetDefine<AwardDefine>(m_MD.Awards[i]);
                    img.sprite = SpriteAtlasHelper.GetSprite(art.SpriteAtlas, art.Icon);

                    var desc = m_btnAwards[i].GetComponentInChildren<Text>();
                    Misc.SetActive(desc.gameObject, true);
                    desc.text = art.Amount.ToString();
                    Misc.SetActive(m_Effects[i].gameObject, m_btnTake.interactable);
                }
                else
                {
                    Misc.SetActive(m_btnAwards[i].gameObject.transform.parent, false);
                }
            }

        }
        else
        {
            // With an award icon set, only the first slot is used: it shows the define's icon with
            // no amount text, and every later slot is hidden.
            for (int i = 0, c2 = m_btnAwards.Length; i < c2; i++)
            {
                var btn = m_btnAwards[i];
                if (i > 0)
                {
                    Misc.SetActive(btn.gameObject.transform.parent, false);
                }
                else
                {
                    Misc.SetActive(btn.gameObject.transform.parent, true);
                    var img = btn.transform.GetChild(0).GetComponentInChildren<Image>();

                    img.sprite = SpriteAtlasHelper.GetSprite(m_MD.SpriteAtlas, m_MD.AwardIcon);
                    var desc = btn.GetComponentInChildren<Text>();
                    // Uses Unity's object truth test, so the amount text is hidden only when one
                    // exists under the button.
                    if (desc)
                    {
                        Misc.SetActive(desc.gameObject, false);
                    }
                    Misc.SetActive(m_Effects[i].gameObject, m_btnTake.interactable);
                }
            }
        }
    }


    public void OnClickTake()
    {
        // Reads the player's current record by name rather than m_Record, so a claim is sent only
        // if the mission is still Finished at click time.
        if (PlayerManager.Instance.MyPlayer.MissionRecords[m_MD.Name].State == MissionState.Finished)
        {
            // A zero code means the request went out, and the waiting indicator is then shown
            // until the result handler hides it.
            var ErrorCode = MissionManager.Instance.TakeMissionAward(m_MD.Name);
            HintUtility.ShowHintAtErrorCode(ErrorCode);
            if (ErrorCode == 0)
            {
                Waiting.Show();
            }
        }
    }

    public void OnClickAward()
    {
        // Previews every award of the mission, whichever slot was clicked.
        UIAwardView.ShowAwardView(m_MD.Awards, Language.AwardPreview);
    }

    private void OnDestroy()
    {
        ClearTimer();
        App.Instance.OnBeforeExit -= OnBeforeExit;
    }

    private void ClearTimer()
    {
        // The null check lets both OnBeforeExit and OnDestroy call this without destroying the
        // timer twice.
        if (m_Timer != null)
        {
            m_Timer.Destroy();
            m_Timer = null;
        }
    }

    void OnBeforeExit(App obj)
    {
        ClearTimer();
    }
}

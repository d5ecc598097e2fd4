/*
 * Lets the player pick the room's map from the unlocked line-grid files, with dropdown option 0
 * meaning a random map. Option i above 0 stands for LineGridFiles[i-1], an offset that Refresh,
 * OnGridChange and OnClickOK all rely on. Opening subscribes to the room and race managers and
 * builds the list. Choosing a map shows its preview and the player's best time and requests that
 * map's race record, which OnGetRace fills in. OK sends the selection, and OnSelectLineGridFile
 * closes the view on success.
 */
using AppCore;
using AppCore.Common;
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UISelectMapGridView : UIBaseView
{
    public const string VIEW_NAME = "UISelectMapGridView";
    public const string RANDOM_MAP_SPRITE_NAME = "RandomMap";
    public Image m_imgPreview;
    public UnityEngine.U2D.SpriteAtlas m_SA;
    public Dropdown m_ddMaps;
    public HeadIcon m_HeadIcon;
    public SexToggle m_togSex;
    public Text m_labName;
    public Text m_labTime;
    public Text m_labNull;
    public Text m_labHelp;
    public Text m_labFast;
    public GameObject m_pnlInfo;


    /// <summary>
    /// The help text names the score items of the first three ranges, so Ranges must hold at least
    /// three entries.
    /// </summary>
    protected override void DoInit()
    {
        var Range0 = LineGridRangeManager.Instance.Ranges[0];
        var name0 = ScoreManager.Instance.GetItem(Range0.Score).Name;

        var Range1 = LineGridRangeManager.Instance.Ranges[1];
        var name1 = ScoreManager.Instance.GetItem(Range1.Score).Name;

        var Range2 = LineGridRangeManager.Instance.Ranges[2];
        var name2 = ScoreManager.Instance.GetItem(Range2.Score).Name;

        m_labHelp.text = String.Format(Language.SelectMapHelp, name0, name1, name2);
    }

    public void Refresh()
    {
        m_ddMaps.options.Clear();

        m_ddMaps.options.Add(new Dropdown.OptionData(Language.RandomMap));

        var Names = RoomManager.Instance.UnlockedLineGridRange.LineGridFiles;
        // Stays 0, the random option, when the room's file is not among the unlocked ones.
        int SelectIndex = 0;
        for (int i = 0; i < Names.Length; i++)
        {
            var define = DefineManager.Instance.GetDefine<LineGridFileDefine>(Names[i]);
            if (null == define)
            {
                Debug.Log("Define is null:" + Names[i]);
                // Keep the slot so entry i+1 still matches LineGridFiles[i].
                m_ddMaps.options.Add(new Dropdown.OptionData(Names[i]));
                continue;
            }
            m_ddMaps.options.Add(new Dropdown.OptionData(define.DisplayName));

            if (RoomManager.Instance.Room.LineGridFile == define.Name)
            {
                // For example, if the room uses LineGridFiles[2], option 3 is selected, since
                // option 0 is random.
                SelectIndex = i + 1;
            }

        }

        // The record panel starts hidden; OnGetRace shows it when a race arrives.
        Misc.SetActive(m_pnlInfo.gameObject, false);
        Misc.SetActive(m_labNull.gameObject, true);

        m_ddMaps.value = SelectIndex;

        // Called directly so the preview and request also happen when the dropdown value did not
        // change.
        OnGridChange(SelectIndex);
    }

    public void OnGridChange(int Index)
    {
        if (Index > 0)
        {
            Misc.SetActive(m_imgPreview.gameObject, true);

            var Names = RoomManager.Instance.UnlockedLineGridRange.LineGridFiles;
            var define = DefineManager.Instance.GetDefine<LineGridFileDefine>(Names[Index - 1]);
            if (null == define)
            {
                // A file kept by its name in Refresh has no preview or record to show.
                Misc.SetActive(m_pnlInfo.gameObject, false);
                Misc.SetActive(m_labNull.gameObject, true);
                this.m_labFast.text = Language.None;
                return;
            }
            m_imgPreview.sprite = m_SA.GetSprite(define.PreviewImage);

            var player = PlayerManager.Instance.MyPlayer;
            // Best personal time, converted from milliseconds; Language.None when the player has
            // no entry for this map.
            if (player.PersonalLineGridRaces.ContainsKey(define.Name))
            {
                this.m_labFast.text = TimeSpanExtensions.ToStringWithUnit(TimeSpan.FromMilliseconds(player.PersonalLineGridRaces[define.Name].Duration), true, true);
            }
            else
            {
                this.m_labFast.text = Language.None;
            }

            // On success the waiting indicator stays until OnGetRace hides it.
            var error = LineGridRaceManager.Instance.GetRace(define.Name);
            HintUtility.ShowHintAtErrorCode(error);
            if (error == ErrorCode.Success)
            {
                Waiting.Show();
            }
        }
        else
        {
            // The random option has no record, so it shows the random-map sprite and the empty
            // label.
            this.m_imgPreview.sprite = m_SA.GetSprite(RANDOM_MAP_SPRITE_NAME);

            Misc.SetActive(m_pnlInfo.gameObject, false);
            Misc.SetActive(m_labNull.gameObject, true);
            this.m_labFast.text = Language.None;
        }
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();

        RoomManager.Instance.OnSelectLineGridFile -= OnSelectLineGridFile;
        LineGridRaceManager.Instance.OnGetRace -= OnGetRace;
    }

    protected override void DoOpenStart()
    {        
        base.DoOpenStart();

        RoomManager.Instance.OnSelectLineGridFile += OnSelectLineGridFile;
        LineGridRaceManager.Instance.OnGetRace += OnGetRace;

        Refresh();
    }

    private void OnGetRace(LineGridRaceManager arg1, int Code, LineGridRace Race)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);

        // A null race hides the panel and shows the empty label instead.
        if (Race == null)
        {
            Misc.SetActive(m_pnlInfo.gameObject, false);
            Misc.SetActive(m_labNull.gameObject, true);

            return;
        }

        Misc.SetActive(m_pnlInfo.gameObject, true);
        Misc.SetActive(m_labNull.gameObject, false);

        m_labName.text = Race.NickName;
        m_labTime.text = TimeSpanExtensions.ToStringWithUnit(TimeSpan.FromMilliseconds(Race.Duration), true, true);
        m_HeadIcon.Refresh(Race.HeadIcon, Race.HeadFrame);
        m_togSex.Refresh(Race.Sex);
    }

    private void OnSelectLineGridFile(RoomManager arg1, int Code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);

        if (Code == ErrorCode.Success)
        {
            Close();
        }
    }

    public void OnClickOK()
    {
        // The random option, index 0, sends an empty file name.
        var filename = "";
        if (m_ddMaps.value > 0)
        {
            filename = RoomManager.Instance.UnlockedLineGridRange.LineGridFiles[m_ddMaps.value - 1];
        }

        var error = RoomManager.Instance.SelectLineGridFile(filename);
        HintUtility.ShowHintAtErrorCode(error);
        if (error == ErrorCode.Success)
        {
            Waiting.Show();
        }
    }
}

/*
 * Wraps an opponent's board, built for spectating by default. The extra Init casts the context to
 * PVPFightContext, turns on three labels, runs the base init and fills in the nickname and a rank
 * name. UnInit hides the labels again, combos appear as floating text, and a pointer click raises
 * OnClickOthersCheckerboardEvent with this board and its context.
 */
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using Models.Interface;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 其他玩家棋盘的封装类
/// </summary>
public class OthersCellCheckerboard : CellCheckerboard, IPointerClickHandler
{
    /// <summary>
    /// 资源路径
    /// </summary>
    public const string RES_PATH = "Views/Items/OthersCheckerboard";

    #region Events

    public event Action<CellCheckerboard, IFightContext> OnClickOthersCheckerboardEvent;

    #endregion

    #region Serialized Fields

    [SerializeField]
    private FloatingText floatingText;

    [Space]
    [SerializeField]
    private Text nickname;
    [SerializeField]
    private Text rank;
    [SerializeField]
    private GameObject label1;
    [SerializeField]
    private GameObject label2;
    [SerializeField]
    private GameObject label3;
    #endregion

    #region Public & Protected Methods Override

    public void Init(GameMode gameMode, IFightContext iContext, ILineGrid lineGrid, bool isSelf = false, bool isSpectate = true, GameType gameType = GameType.PVP)
    {
        // The cast requires a PVPFightContext; any other context throws InvalidCastException.
        PVPFightContext fightContext = (PVPFightContext)iContext;
        this.label1.SetActive(true);
        this.label2.SetActive(true);
        this.label3.SetActive(true);
        this.Init(fightContext, lineGrid, isSelf, isSpectate, gameType);
        this.nickname.text = fightContext.Nickname;
        this.rank.gameObject.SetActive(true);
        if (gameMode == GameMode.LastStand)
        {
            // Last-stand mode ranks by division experience. Every other mode ranks by score.
            this.rank.text = Singleton<DivisionManager>.Instance.GetItem(fightContext.DivisionExp).Name;
        }
        else
        {
            this.rank.text = Singleton<ScoreManager>.Instance.GetItem(fightContext.Score).Name;
        }
    }

    public override void UnInit()
    {
        this.label1.SetActive(false);
        this.label2.SetActive(false);
        this.label3.SetActive(false);
        base.UnInit();
    }

    protected override void DoShowComboEffect(int comboCount, int maxComboCount, long endCellId)
    {
        // The text shows the combo label, the current combo and the context's max. For example, a
        // combo of 3 with a max of 7 shows 3/7.
        this.floatingText.Show(string.Format("{0} {1}/{2}", Language.Combo, comboCount, this.FightContext.MaxComboCount));
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // With no subscribers the click does nothing.
        this.OnClickOthersCheckerboardEvent?.Invoke(this, this.FightContext);
    }

    #endregion
}

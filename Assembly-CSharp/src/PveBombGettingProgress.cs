/*
 * Shows how close the player is to the next bomb and lets them fire it. Init binds to a PVE fight
 * context, draws the bar, the usable or greyed look and the icon, then follows the context's
 * property changes and the controller's bomb responses until UnInit removes both handlers.
 * Clicking the bomb toggles a waiting-for-target mode. While that mode is on and the bomb is
 * usable, a cell click forwarded by the fight view sends UseBomb with that cell's id, and any bomb
 * response turns the mode off.
 */
using System.ComponentModel;
using System.Collections.Generic;
using AppCore;
using AppCore.Controllers;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class PveBombGettingProgress : MonoBehaviour
{
    [SerializeField] private GrayImage _grayImage;
    [SerializeField] private Slider _progress;
    [SerializeField] private Animator _animator;
    [SerializeField] private Sprite _missileSp;
    [SerializeField] private Sprite _missileBoostSp;
    [SerializeField] private GameObject _clickEffect;
    [SerializeField] private string _getHintPrefab;

    /// <summary>
    /// Set by Init; OnClickBomb and OnClickLineCell read it, so they expect Init to have run.
    /// </summary>
    private PVEFightContext _fightContext;
    /// <summary>
    /// True from a bomb click until the next bomb response or a second bomb click.
    /// </summary>
    private bool _waitForChoosePiece = false;
    
    public void Init(PVEFightController fightController, PVEFightContext fightContext)
    {
        _fightContext = fightContext;
        _waitForChoosePiece = false;
        // Starts with no target pending and the click highlight hidden.
        _clickEffect.SetActive(false);
        
        fightContext.PropertyChanged += FightContext_PropertyChanged;

        // Draws the current values once, because PropertyChanged reports only later changes.
        UpdateProgress(fightContext);
        UpdateCanUserBomb(fightContext);
        UpdateBombIcon(fightContext);
        
        fightController.OnUseBombRsp += FightCtrller_OnUseBombRsp;
    }

    public void UnInit(PVEFightController fightController, PVEFightContext fightContext)
    {
        fightContext.PropertyChanged -= FightContext_PropertyChanged;
        fightController.OnUseBombRsp -= FightCtrller_OnUseBombRsp;
    }

    public GameObject GetGetScoreBombHint()
    {
        // The hint copies whichever icon is showing now, boost or normal, and is allocated without
        // a parent, so the caller must place it.
        var spriteImage = _grayImage.sprite;
        var go = AppCore.Common.GameObjectPool.Allocate(_getHintPrefab, null);
        var image = go.GetComponent<Image>();
        image.sprite = spriteImage;
        return go;
    }
    
    private void FightContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            // Any of the three score values changes the bar, so each one redraws it.
            case nameof(PVEFightContext.Score):
            case nameof(PVEFightContext.LastBombScoreThreshold):
            case nameof(PVEFightContext.NextBombScoreThreshold):
                UpdateProgress((PVEFightContext)sender);
                break;
            case nameof(PVEFightContext.CanUseBomb):
                UpdateCanUserBomb((PVEFightContext)sender);
                break;
            case nameof(PVEFightContext.UseZhaDanJiaSu):
                UpdateBombIcon((PVEFightContext)sender);
                break;
        }
    }

    private void FightCtrller_OnUseBombRsp(IFightController controller, int errorCode, long cellId, List<long> cellsId)
    {
        // Any response, success or error, ends target selection.
        _waitForChoosePiece = false;
        _clickEffect.SetActive(false);
    }
    
    private void UpdateProgress(PVEFightContext fightContext)
    {
        // The bar covers only the current bomb interval: with last threshold 200, next 500 and
        // score 350, max is 300 and value 150, so it is half full.
        _progress.maxValue = fightContext.NextBombScoreThreshold - fightContext.LastBombScoreThreshold;
        _progress.value = (float)(fightContext.Score - fightContext.LastBombScoreThreshold);
    }

    private void UpdateCanUserBomb(PVEFightContext fightContext)
    {
        if(fightContext.CanUseBomb)
        {
            _grayImage.SetNormal();
            _animator.Play("ATKEffect_Red");
        }
        else
        {
            _grayImage.SetGray();
            _animator.Play("ATKEffect_None");
        }
    }

    private void UpdateBombIcon(PVEFightContext fightContext)
    {
        if (fightContext.UseZhaDanJiaSu)
        {
            _grayImage.sprite = _missileBoostSp;
        }
        else
        {
            _grayImage.sprite = _missileSp;
        }
    }

    /// <summary>
    /// 点击炸弹
    /// </summary>
    public void OnClickBomb()
    {
        if (_fightContext.CanUseBomb && FightManager.Instance.Controller is PVEFightController)
        {
            // A second click cancels selection, and the highlight follows the flag.
            _waitForChoosePiece = !_waitForChoosePiece;
            _clickEffect.SetActive(_waitForChoosePiece);
        }
    }

    public void OnClickLineCell(CellItem cellItem)
    {
        // Cell clicks are ignored unless selection is on and the bomb is still usable; sending
        // leaves selection on until the response clears it.
        if (_waitForChoosePiece && _fightContext.CanUseBomb)
        {
            if (FightManager.Instance.Controller is PVEFightController fightController)
            {
                HintUtility.ShowHintAtErrorCode(fightController.UseBomb(cellItem.CellData.Id));
            }
        }
    }
}

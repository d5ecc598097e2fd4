/*
 * Sets up a level preview. CustomAction takes a PVELevel, lights one star image per earned star,
 * and fills two lists with pooled rows: one per drop scheme and one per passive-skill props
 * define. Toggling a props row adds or removes its name in a rented list, which StartFight passes
 * to FightManager. If the level names a start story, that story view is shown first and the fight
 * starts when it closes. CustomAction must run before any fight call, since it sets _pveLevel and
 * the list, and DoCloseComplete frees every row and returns the list.
 */
using System.Collections.Generic;
using AppCore;
using UnityEngine;
using AppCore.Common;
using Common;
using Models;
using UnityEngine.UI;

/// <summary>
/// Level preview: stars earned, possible drops and boost items to take into the fight.
/// </summary>
public class UIPveLevelAwardPreviewView : UIBaseView
{
    public const string VIEW_NAME = "UIPveLevelAwardPreviewView";
    
    [SerializeField]
    private Text _title;
    [SerializeField]
    private ScrollRect _awardList;
    [SerializeField]
    private string _dropItemResPath;
    [SerializeField]
    private ScrollRect _propsList;
    [SerializeField]
    private string _propsItemResPath;
    [SerializeField]
    private Image[] _stars;

    private PVELevel _pveLevel;
    private List<string> _passiveSkillPropsList;

    public override void CustomAction(object param)
    {
        base.CustomAction(param);
        // The param must be a PVELevel or the cast throws; a null param makes the record lookup
        // below throw.
        _pveLevel = (PVELevel)param;
        // The rented list holds the names of chosen boost items and is returned in
        // DoCloseComplete.
        _passiveSkillPropsList = ListPool<string>.Instance.Rent();

        // All stars are cleared first so a level with no record shows none; a record with Star 2
        // lights _stars[0] and _stars[1].
        foreach (var star in _stars)
        {
            star.enabled = false;
        }
        if (PlayerManager.Instance.MyPlayer.PVELevelRecords.TryGetValue(_pveLevel.Name,out PVELevelRecord pveLevelRecord))
        {
            // Star count is taken as at most the number of star images.
            for (var i = 0; i < pveLevelRecord.Star; i++)
            {
                _stars[i].enabled = true;
            }
        }
        
        _title.text = _pveLevel.Title2;
        var dropDefine = DefineManager.Instance.GetDefine<DropDefine>(_pveLevel.DropName);
        if (dropDefine!=null)
        {
            foreach (var scheme in dropDefine.Schemes)
            {
                var dropItem = GameObjectPool.Allocate(_dropItemResPath).GetComponent<UIDropItem>();
                dropItem.Refresh(scheme);
                dropItem.transform.SetParent(_awardList.content);
                dropItem.transform.localScale = Vector3.one;
            }
        }
        
        DefineManager.Instance.ForeachDefines<PropsDefine>(OnForeachPropsDefine);



    }
    
    /// <summary>
    /// Every path returns true; a define with no skill name, a missing skill define or a
    /// non-passive skill simply creates no row.
    /// </summary>
    bool OnForeachPropsDefine(PropsDefine propsDefine)
    {
        if (string.IsNullOrEmpty(propsDefine.Skill))
        {
            return true;
        }

        var define = DefineManager.Instance.GetDefine<PropsSkillDefine>(propsDefine.Skill);
        if (define==null)
        {
            return true;
        }
        
        // Only passive (deck upgrade) props are offered here; the other props are skipped.
        if (define.SkillType!= PropsSkillType.Passive)
        {
            return true;
        }
        
        var item= GameObjectPool.Allocate(_propsItemResPath).GetComponent<PassiveSkillPropsItem>();
        // Each subscription made here is removed in DoCloseComplete before the row is freed.
        item.OnClickUseEvent += Item_OnClickUseEvent;
        item.Refresh(propsDefine);
        item.transform.SetParent(_propsList.content);
        item.transform.localScale = Vector3.one;
        return true;
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        UIViewManager.GetInstance().OnOpenView += OnOpenView;
    }

    protected override void DoCloseStart()
    {
        UIViewManager.GetInstance().OnOpenView -= OnOpenView;
        base.DoCloseStart();
    }

    /// <summary>
    /// While open, the view closes itself when the shop view opens; the handler exists only between
    /// DoOpenStart and DoCloseStart.
    /// </summary>
    void OnOpenView(string viewName, UIBaseView view)
    {
        if (viewName == "UIShopView")
        {
            Close();
        }
    }


    protected override void DoCloseComplete()
    {
        // After this the list belongs to the pool again and must not be touched until the next
        // CustomAction rents a new one.
        ListPool<string>.Instance.Return(_passiveSkillPropsList);
        
        // Child 0 is freed on each pass until the content has no children left.
        while (_awardList.content.childCount>0)
        {
            GameObjectPool.Free(_awardList.content.GetChild(0).gameObject);
        }

        while ( _propsList.content.childCount>0)
        {
            var child = _propsList.content.GetChild(0);
            // Unsubscribed before pooling so a reused item does not call into a closed view.
            child.GetComponent<PassiveSkillPropsItem>().OnClickUseEvent -= Item_OnClickUseEvent;
            GameObjectPool.Free(child.gameObject);
        }
        
        base.DoCloseComplete();

    }

    /// <summary>
    /// Adding the same name twice keeps both entries; Remove drops only the first match and ignores
    /// an absent name.
    /// </summary>
    private void Item_OnClickUseEvent(PropsDefine propsDefine, bool use)
    {
        if (use)
        {
            _passiveSkillPropsList.Add(propsDefine.Name);
        }
        else
        {
            _passiveSkillPropsList.Remove(propsDefine.Name);
        }
    }

    public void OnClickStartFight()
    {
        if (string.IsNullOrEmpty(_pveLevel.StartStoryLineName))
        {
            StartFight();
        }
        else
        {
            var uiStoryLineView = UIViewManager.ShowView("UIStoryLineView");
            uiStoryLineView.CustomAction(_pveLevel.StartStoryLineName);
            // Plain assignment replaces any earlier close handler on the story view.
            uiStoryLineView.OnCloseComplete = OnUIStoryLineViewClose;
        }
    }


    /// <summary>
    /// The handler detaches itself before starting the fight, so one story close starts one fight.
    /// </summary>
    private void OnUIStoryLineViewClose(UIBaseView view)
    {
        view.OnCloseComplete -= OnUIStoryLineViewClose;
        StartFight();
    }

    private void StartFight()
    {
        // The list may be empty when no boost item was chosen.
        var errorCode = FightManager.Instance.StartFight(_pveLevel.MapName, _passiveSkillPropsList);
        // Zero means the fight started; any other code is shown as a hint and the view stays open.
        if (errorCode == 0)
        {
            Close();
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }
}

/*
 * Shows one level target: its cell icon and how many cells of it are still to clear, replaced by a
 * complete mark at zero. Init picks the icon from the card definition, draws the starting count
 * and subscribes to the target's changes. UnInit removes that subscription and drops the target.
 */
using System.ComponentModel;
using Common;
using Models;
using Models.Interface;
using UnityEngine;
using UnityEngine.UI;

public class PveLevelTargetItem : MonoBehaviour
{
    [SerializeField] private Image _cellIcon;

    [SerializeField] private Image _completeMark;
    
    [SerializeField] private Text _remainCount;

    /// <summary>
    /// Target bound by Init; the change handler reads TargetCount from it.
    /// </summary>
    private PveTargetCompletion _levelTargetCompletion;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(IFightContext fightContext, PveTargetCompletion target)
    {
        _levelTargetCompletion = target;
        
        // Looked up before the branch because both branches use its Icon name; only the sprite
        // atlas differs.
        var lineCardDefine = DefineManager.Instance.GetDefine<LineCardDefine>(_levelTargetCompletion.CardDefineName);
        // 如果是钢板格子, CardDefineName不能用来读取图标
        if (_levelTargetCompletion.CellDefineName == "1")
        {
            var miscDefine = ConfigManager.Instance.Get<Models.Misc>("Misc.json");
            _cellIcon.sprite = SpriteAtlasHelper.GetSprite(miscDefine.PVESpriteAtlas, lineCardDefine.Icon);
            if(_cellIcon.sprite == null)
                Debug.LogError("CardDefine sprice Not Found !!!!!!!!!!" + lineCardDefine.Icon);
        }
        else
        {
            _cellIcon.sprite = SpriteAtlasHelper.GetSprite(lineCardDefine.SpriteAtlas, lineCardDefine.Icon);
            if(_cellIcon.sprite == null)
                Debug.LogError("CardDefine sprice Not Found !!!!!!!!!!"+ lineCardDefine.Icon);
        }

        // Placeholder text; UpdateCount then replaces it or hides it.
        _remainCount.text = "X" + _levelTargetCompletion.TargetCount;
        // Remaining is clamped at zero: a target of 10 with 12 cleared gives 0 and shows the
        // complete mark rather than X-2.
        UpdateCount(Mathf.Max(0, _levelTargetCompletion.TargetCount - _levelTargetCompletion.Count));
        _levelTargetCompletion.PropertyChanged += Completion_PropertyChanged;
    }

    private void Completion_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (sender is PveTargetCompletion sync)
        {
            // Count comes from the sender, and TargetCount from the bound target.
            UpdateCount(Mathf.Max(0, _levelTargetCompletion.TargetCount - sync.Count));
        }
    }

    /// <summary>
    /// 注销
    /// </summary>
    public void UnInit(IFightContext fightContext)
    {
        if (fightContext == null)
        {
            return;
        }
        
        _levelTargetCompletion.PropertyChanged -= Completion_PropertyChanged;
        _levelTargetCompletion = null;
    }

    private void UpdateCount(int remainCount)
    {
        // Zero or less hides the count and shows the complete mark; otherwise the reverse.
        if (remainCount <= 0)
        {
            _completeMark.enabled = true;
            _remainCount.enabled = false;
        }
        else
        {
            _completeMark.enabled = false;
            _remainCount.enabled = true;
            _remainCount.text = "X" + remainCount;
        }
    }
}

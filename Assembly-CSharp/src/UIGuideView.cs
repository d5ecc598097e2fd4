/*
 * Shows one guide step at a time on a highlight mask. GuideManager calls DoStep for each step, and
 * a click the mask reports is sent back with that step's index so GuideManager moves on.
 */
using GuideModel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导界面：GuideManager 每显示一步就调用 DoStep，点击高亮区域进入下一步
/// </summary>
public class UIGuideView : UIBaseView
{
    public const string VIEW_NAME = "UIGuideView";

    [SerializeField]
    private Text _guideText;

    [SerializeField]
    private Image _speakerImg;

    [SerializeField]
    private GuideHighlightMask m_Mask;

    [SerializeField]
    private GameObject _clickEffect;

    private GuideStepItem _stepItem;

    protected override void DoInit()
    {
        base.DoInit();
        // Subscribed once, in DoInit; every step reuses the same mask.
        m_Mask.OnClickEvent += OnClickNextStep;
    }

    /// <summary>
    /// Shows the step's text and speaker; a click step highlights its click area, and a click there
    /// goes to the next step.
    /// </summary>
    public void DoStep(GuideStepItem stepItem)
    {
        _stepItem = stepItem;
        var stepConfig = stepItem.StepConfig;

        _guideText.text = stepConfig.Text;
        _guideText.gameObject.SetActive(!string.IsNullOrEmpty(stepConfig.Text));
        _speakerImg.gameObject.SetActive(!string.IsNullOrEmpty(stepConfig.Speaker));
        if (!string.IsNullOrEmpty(stepConfig.Speaker))
        {
            _speakerImg.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Guide", stepConfig.Speaker);
        }

        // Without a SpeakerPos, the speaker stays where the previous step put it.
        if (stepItem.SpeakerPos != null)
        {
            _speakerImg.transform.position = stepItem.SpeakerPos.position;
        }
        m_Mask.color = new Color(0, 0, 0, stepConfig.MaskingAlpha);

        var isClick = stepConfig.Type == GuideStepItemType.ClickButton;
        _clickEffect.SetActive(isClick);
        if (isClick && stepItem.ClickRect != null)
        {
            // When other UI may be clicked, the whole view's rect is given as the first target
            // instead of the click area.
            m_Mask.SetTarget(stepConfig.AllowClickOtherUI ? GetComponent<RectTransform>() : stepItem.ClickRect, stepItem.ClickRect, stepConfig.AllowClickOtherUI);
        }
        // The mask takes clicks on click steps and on steps that let other UI be clicked.
        m_Mask.CanRaycast = isClick || stepConfig.AllowClickOtherUI;
    }

    private void OnClickNextStep()
    {
        GuideManager.Instance.GoToNextStep(_stepItem.StepIndex);
    }
}

/*
 * Runs a one-step guide overlay whose state comes from the guide manager. Each time the object is
 * enabled, it hides itself if the named guide is complete or its prerequisite guide is not.
 * Otherwise it shows the mask and content and applies the guide's first step. Applying a step
 * fills in the background image, speaker sprite and text, and points the highlight mask at the
 * click rect. Update then repositions the speaker and text bubble every frame. A click on the
 * target marks the guide complete and deactivates the object; mask events are subscribed in Start
 * and removed in OnDestroy.
 */
using AppCore;
using Common;
using DG.Tweening;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;
using GuideConfig = GuideModel.Guide;

public class UIGuideFingerStep : MonoBehaviour
{
    public const string VIEW_NAME = "UIGuideView";

    [Header("叙述者")]
    [SerializeField]
    private RectTransform _speakerRectTransform;

    [SerializeField]
    private Image _speakerImg;

    [SerializeField]

    private float _speakerOffset;

    [Header("文本")]
    [SerializeField]
    private RectTransform _textRectTransform;

    [SerializeField]
    private Text _guideText;

    [SerializeField]
    private float _textOffset;

    [Space]
    [SerializeField]
    private CanvasGroup _maskingCanvasGroup;

    [SerializeField]
    private GameObject _content;

    [Space]
    [SerializeField]
    private GuideHighlightMask m_Mask;

    [SerializeField]
    private GameObject _clickEffect;

    [SerializeField]
    private Image _bigImage;

    [SerializeField]
    private RectTransform _clickRectTransform;

    [SerializeField]
    private RectTransform _speakerPosTransform;

    [SerializeField]
    private string _guideName;
    /// <summary>
    /// The step currently on screen; it stays null until Refresh applies a step, and Update does no
    /// layout while it is null.
    /// </summary>
    private GuideModel.GuideStep _guideStepConfig;

    private void Start()
    {
        m_Mask.OnClickEvent += OnClickNextStep;
        m_Mask.OnClickNotTargetEvent += OnClickNotTargetEvent;
    }

    private void OnEnable()
    {
        // The guide is re-checked on every enable, so reactivating the object shows or hides it
        // according to the current completion state.
        Refresh();
    }

    private void OnDestroy()
    {
        m_Mask.OnClickNotTargetEvent -= OnClickNotTargetEvent;
        m_Mask.OnClickEvent -= OnClickNextStep;
    }

    private void Update()
    {
        if (_guideStepConfig != null)
        {
            // Layout is redone every frame so the bubble keeps following the speaker anchor if
            // that anchor moves.
            UpdateTransform(_guideStepConfig);
        }
    }

    private void Show(bool show)
    {
        m_Mask.gameObject.SetActive(show);

        _content.SetActive(show);
    }

    public void Refresh()
    {
        if (GuideManager.Instance.GuideIsComplete(_guideName))
        {
            Show(false);
            return;
        }

        if (GuideManager.Instance.TryGetConfig(_guideName, out var config))
        {
            // A guide with a prerequisite stays hidden until that prerequisite is marked complete.
            if (!string.IsNullOrEmpty(config.PreGuideName) && !GuideManager.Instance.GuideIsComplete(config.PreGuideName))
            {
                Show(false);
                return;
            }

            // 引导开始
            Show(true);
            // Only the first step is ever applied here, so Steps must contain at least one entry
            // or the index throws.
            SetStep(config.Steps[0]);
        }
    }

    private void SetStep(GuideModel.GuideStep stepConfig)
    {
        _guideStepConfig = stepConfig;
        RefreshContent(stepConfig, true);
        _content.gameObject.SetActive(true);

        UpdateTransform(stepConfig);
    }

    private void RefreshContent(GuideModel.GuideStep stepConfig, bool canRaycast)
    {
        // 大图
        if (string.IsNullOrEmpty(stepConfig.BgpName))
        {
            _bigImage.gameObject.SetActive(false);
        }
        else
        {
            _bigImage.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Guide", stepConfig.BgpName);
            _bigImage.SetNativeSize();
            _bigImage.gameObject.SetActive(true);
        }
        // 说话人
        if (string.IsNullOrEmpty(stepConfig.Speaker))
        {
            _speakerImg.gameObject.SetActive(false);
        }
        else
        {
            _speakerImg.sprite = SpriteAtlasHelper.GetSprite("SpriteAtlas/Guide", stepConfig.Speaker);
            _speakerImg.SetNativeSize();
            _speakerImg.gameObject.SetActive(true);
        }
        // 说话
        if (string.IsNullOrEmpty(stepConfig.Text))
        {
            _guideText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            _guideText.text = stepConfig.Text;
            _guideText.transform.parent.gameObject.SetActive(true);
        }

        // 特效
        _clickEffect.SetActive(stepConfig.Type == GuideModel.GuideStepItemType.ClickButton);

        // 各种类型
        switch (stepConfig.Type)
        {
            // A HintText step only logs an error, and the mask keeps whatever target and raycast
            // setting it already had.
            case GuideModel.GuideStepItemType.HintText:
                Debug.LogError("Config Error!");
                break;
            case GuideModel.GuideStepItemType.ClickButton:
                m_Mask.CanRaycast = canRaycast;
                // When other UI may be clicked, the whole panel rect goes in as the first argument
                // and the click rect as the second; otherwise the click rect fills both.
                m_Mask.SetTarget(stepConfig.AllowClickOtherUI ? GetComponent<RectTransform>() : _clickRectTransform, _clickRectTransform, stepConfig.AllowClickOtherUI);
                _clickEffect.SetActive(true);
                break;
            default:
                // Any other step type throws, so SetStep stops before it updates the layout.
                throw new ArgumentOutOfRangeException();
        }

        // Raycasting stays on if the branch above enabled it or if the step allows clicks on other
        // UI.
        m_Mask.CanRaycast = m_Mask.CanRaycast || stepConfig.AllowClickOtherUI;
    }

    private void UpdateTransform(GuideModel.GuideStep StepConfig)
    {
        if (string.IsNullOrEmpty(StepConfig.Text))
        {
            // A step without text hides the speaker and skips all positioning.
            _speakerRectTransform.gameObject.SetActive(false);
            return;
        }
        _speakerRectTransform.gameObject.SetActive(true);

        // 是否翻转左右
        // 计算出 指头 和 NPC 的距离 和 方向
        var dstPos = transform.position;
        var srcPos = _speakerPosTransform.position;
        // The pivot corner comes from the sign of the anchor's world position. For example, an
        // anchor at (-3, 2) gives pivot (0, 1).
        var isRight = srcPos.x > 0 ? 1 : 0;
        var isUp = srcPos.y > 0 ? 1 : 0;
        _speakerRectTransform.pivot = new Vector2(isRight, isUp);
        // 方向 偏移
        var dir = (dstPos - srcPos).normalized;
        // The speaker is placed _speakerOffset units from the anchor, along the unit direction
        // toward this object.
        _speakerRectTransform.position = srcPos + dir * _speakerOffset;
        // 布告栏 反转 计算
        var dir2 = dir;
        var imgHeight = 0f;
        // dir2 is dir with y flipped to be non-negative. A downward direction adds no height,
        // while an upward one adds the speaker sprite's height. For example, dir (0.6, -0.8)
        // becomes dir2 (0.6, 0.8) with height 0.
        if (dir.y < 0)
        {
            dir2.y *= -1;
        }
        else // 大于0向上就要 高度偏移
        {
            imgHeight = _speakerImg.sprite.rect.height;
        }

        var imgWidth = _speakerImg.sprite.rect.width;

        var vector31 = new Vector3(dir2.x, 0, 0);
        // vector31 becomes (1,0,0) or (-1,0,0) depending on the sign of dir2.x, or zero when x is
        // 0.
        vector31.Normalize();

        // 布告栏 文本偏移
        _textRectTransform.pivot = dir2.x < 0 ? new Vector2(1, 0) : new Vector2(0, 0);
        _textRectTransform.position = _speakerRectTransform.position;
        // The text is offset from the speaker along dir2, then up by the sprite height, then
        // sideways by the sprite width. For example, _textOffset 50, dir2 (0.6, 0.8), height 0 and
        // width 200 give an offset of (230, 40).
        _textRectTransform.localPosition += dir2 * _textOffset + new Vector3(0, imgHeight, 0) + vector31 * imgWidth;
    }

    private void OnClickNextStep()
    {
        // 设置引导完成
        GuideManager.Instance.SetGuideCompleted(_guideName);
        Debug.Log(_guideName + " : 已完成----------------------------");

        // Because the guide is now complete, any later enable goes through Refresh and hides the
        // overlay straight away.
        gameObject.SetActive(false);
    }

    private void OnClickNotTargetEvent()
    {
        Debug.Log("点击了非手指指定区域");
    }
}

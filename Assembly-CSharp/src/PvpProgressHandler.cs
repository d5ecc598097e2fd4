/*
 * Places a union's marker along a progress bar by setting its horizontal anchors to a progress
 * value from 0 to 1. Init must run before SetProgress. It caches the RectTransform and decides
 * whether the marker belongs to the local union, which picks the sprite and the label and lifts
 * the marker above the others. At full progress the animator object is swapped for a completion
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public class PvpProgressHandler : MonoBehaviour
{
    [SerializeField]
    private Sprite _myUnionHeadBgpSpSolo;
    [SerializeField]
    private Sprite _myUnionHeadBgpSpTeam;
    [SerializeField]
    private Sprite _otherUnionHeadBgpSp;
    [SerializeField]
    private Image _headImage;
    [SerializeField]
    private GameObject _bodyCompleteImage;
    [SerializeField]
    private Text _unionNumber;
    [SerializeField]
    private Animator _animator;

    private bool _isMyUnion;
    private RectTransform _rectTransform;

    public void Init(int union, int selfUnion, bool isTeamMode, float progress)
    {
        _isMyUnion = union == selfUnion;
        _rectTransform = GetComponent<RectTransform>();
        if (_isMyUnion)
        {
            _headImage.sprite = isTeamMode ? _myUnionHeadBgpSpTeam : _myUnionHeadBgpSpSolo;
        }
        else
        {
            _headImage.sprite = _otherUnionHeadBgpSp;
        }
        // The own union shows Language.Me, and other unions show their union number.
        _unionNumber.text = _isMyUnion ? Language.Me : union.ToString();
        SetProgress(progress);
    }

    public void SetProgress(float progress)
    {
        // Both anchor x values are set to progress and the anchored x is zeroed, so the marker
        // sits at that fraction of the parent's width. For example, 0.5 centres it.
        var anchorMin = _rectTransform.anchorMin;
        anchorMin.x = progress;
        _rectTransform.anchorMin = anchorMin;
        var anchorMax = _rectTransform.anchorMax;
        anchorMax.x = progress;
        _rectTransform.anchorMax = anchorMax;

        Vector2 anchoredPosition = _rectTransform.anchoredPosition;
        anchoredPosition.x = 0;
        _rectTransform.anchoredPosition = anchoredPosition;

        // Counts as complete only when progress equals 1 within float.Epsilon, so 0.999 still
        // shows the animator.
        bool isCompleteBody = Mathf.Abs(progress - 1) < float.Epsilon;
        _animator.gameObject.SetActive(!isCompleteBody);
        _bodyCompleteImage.SetActive(isCompleteBody);
        if (_isMyUnion)
        {
            // Making the local marker the last sibling draws it above overlapping markers.
            transform.SetAsLastSibling();
        }
    }
}

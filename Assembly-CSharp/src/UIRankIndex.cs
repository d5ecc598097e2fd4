using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 排名序号
/// Shows a rank place (1 is first): the first places show their medal, the others the number.
/// </summary>
public class UIRankIndex : MonoBehaviour
{
    /// <summary>
    /// Medals of places 1, 2, 3... in order; may be empty.
    /// </summary>
    [SerializeField]
    private GameObject[] _topPlaces = new GameObject[0];

    [SerializeField]
    private Text _index;

    public int Index { get; private set; }

    /// <summary>
    /// A place of 0 or less (not ranked) shows "-".
    /// </summary>
    public void SetIndex(int index)
    {
        Index = index;
        bool isTop = false;
        for (int i = 0; i < _topPlaces.Length; i++)
        {
            bool show = index == i + 1;
            isTop |= show;
            if (_topPlaces[i] != null)
            {
                _topPlaces[i].SetActive(show);
            }
        }

        if (_index != null)
        {
            _index.enabled = !isTop;
            _index.text = index > 0 ? index.ToString() : "-";
        }
    }
}

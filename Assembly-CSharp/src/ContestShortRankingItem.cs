/*
 * Shows one contest ranking row by copying a ContestRank's place, nickname and score into three
 * inspector-assigned Unity UI Text fields.
 */
using Models;

using UnityEngine;
using UnityEngine.UI;

public class ContestShortRankingItem : MonoBehaviour
{
    public const string RES_PATH = "Views/Fight/ContestShortRankingItem";

    [SerializeField]
    private Text _rank;
    [SerializeField]
    private Text _nickname;
    [SerializeField]
    private Text _score;


    /// <summary>
    /// Each call overwrites all three texts, so a row can be reused for another entry.
    /// </summary>
    public void RefreshData(ContestRank rank)
    {
        _rank.text = rank.Place.ToString();
        _nickname.text = rank.NickName;
        _score.text = rank.Score.ToString();
    }
}

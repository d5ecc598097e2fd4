/*
 * Shows the registered contest's name, its obsolete-score hint and up to the top five ranks. The
 * rank list is rebuilt whenever the contest manager reports a contest start, a finished round or a
 * settlement. Init draws the panel once and subscribes; UnInit removes the same handlers and
 * returns the items to the pool.
 */
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class ContestShortRankingsPnl : MonoBehaviour
{
    
    [SerializeField]
    private Text _title;

    [SerializeField]
    private Text _obsoleteText;

    [SerializeField]
    private Transform _root;

    [SerializeField]
    private UITweenedCtrler _tweenedCtrler;


    public void Init()
    {
        _title.text = Singleton<ContestManager>.Instance.RegisteredContest.Define.DisplayName;
        _obsoleteText.text = string.Format(Language.ObsoleteScoreHint, Singleton<ContestManager>.Instance.ObsoleteScore);
        RefreshRanks(Singleton<ContestManager>.Instance);

        Singleton<ContestManager>.Instance.OnNotifyContestStarted += RefreshRanks;
        Singleton<ContestManager>.Instance.OnNotifyRoundFinished += RefreshRanks;
        Singleton<ContestManager>.Instance.OnNotifySettlement += RefreshRanks;
    }

    public void UnInit()
    {
        Singleton<ContestManager>.Instance.OnNotifyContestStarted -= RefreshRanks;
        Singleton<ContestManager>.Instance.OnNotifyRoundFinished -= RefreshRanks;
        Singleton<ContestManager>.Instance.OnNotifySettlement -= RefreshRanks;
        Clear();
    }

    public void Show(bool show)
    {
        _tweenedCtrler.Play(show);
    }

    private void RefreshRanks(ContestManager contestManager)
    {
        // Pooled items from the previous refresh go back to the pool first, so entries do not pile
        // up.
        Clear();
        var ranks = contestManager.Ranks;
        // Shows at most the first five ranks, or fewer when the list is shorter.
        for (int i = 0; i < ranks.Count && i < 5; ++i)
        {
            var obj = GameObjectPool.Allocate("Views/Fight/ContestShortRankingItem").GetComponent<ContestShortRankingItem>();
            obj.RefreshData(ranks[i]);

            obj.transform.SetParent(_root);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.gameObject.SetActive(true);
        }
    }

    private void Clear()
    {
        foreach (var item in _root.GetComponentsInChildren<ContestShortRankingItem>())
        {
            var obj = item.gameObject;
            // Each item is detached from the root before it goes back to the pool.
            obj.transform.SetParent(null);
            GameObjectPool.Free(obj);
        }
    }
}

/*
 * Shows how much of each line grid has been cleared and the local player's union rank during a
 * fight. In props mode it can also show a hint to use props when that union falls behind. Init
 * binds one serialized progress handler to each line grid, in the controller's enumeration order,
 * and subscribes to each grid's cell-count event. Each event refreshes that grid's bar and
 * recomputes the whole ranking from the fight manager's controller. A large enough gap starts a
 * timer whose tick shows a bubble once. UnInit needs the same controller so it can unsubscribe,
 * and it destroys the timer.
 */
using System;
using System.Collections.Generic;
using AppCore;
using AppCore.Controllers;
using AppCore.Utility;
using Common;
using Models.Interface;
using UnityEngine;
using UnityEngine.UI;

public class ClearCompletionProgress : MonoBehaviour
{
    private class ILineGridEqualityComparer : IEqualityComparer<ILineGrid>
    {
        public bool Equals(ILineGrid x, ILineGrid y) => x.Id == y.Id;
        public int GetHashCode(ILineGrid obj) => obj.GetHashCode();
    }
    
    /// <summary>
    /// One row of the ranking: the grid's key from LineGrids (compared against the local union),
    /// its cleared fraction and the cells it still has left.
    /// </summary>
    private struct Ranking
    {
        public int Union;
        public float Progress;
        public int RemainCount;
        
    }
    
    /// <summary>
    /// Must hold at least as many entries as there are line grids, because Init indexes it in grid
    /// order.
    /// </summary>
    [SerializeField] private PvpProgressHandler[] _progressHandlers;

    private readonly Dictionary<ILineGrid, PvpProgressHandler> _lineGridUnionDictionary =
        new Dictionary<ILineGrid, PvpProgressHandler>(new ILineGridEqualityComparer());

    [SerializeField] private Sprite _soloRanksBgp;
    [SerializeField] private Sprite _3v3RanksBgp;
    [SerializeField] private Image _ranksBgp;
    [SerializeField] private Text _myRanks;
    [SerializeField] private Text _totalTeam;
    /// <summary>
    /// Minimum number of remaining cells by which the local union must trail the union ranked just
    /// above it before the hint countdown starts.
    /// </summary>
    [SerializeField] private int _hintUsePropsCondition = 10;
    [SerializeField, Tooltip("时间超过该值(ms)后，提示使用道具")] private int _hintUsePropsInterval = 10000;
    /// <summary>
    /// Milliseconds passed to the bubble hint as its auto-close interval.
    /// </summary>
    [SerializeField] private int _autoCloseHintInterval = 4000;
    private int _myUnion;
    private ITimer _hintTimer;
    /// <summary>
    /// Set from the map's props mode in Init and cleared once the hint has shown, so the hint
    /// appears at most once per Init.
    /// </summary>
    private bool _needShowHint;

    public void Init(IFightController fightController)
    {
        // Hides every handler and clears the hint flag before the grids are bound again.
        ResetState();
        _lineGridUnionDictionary.Clear();
        _myUnion = fightController.MyContext.Union;
        var teamMode = fightController.Map.IsTeamMode;
        _ranksBgp.sprite = teamMode ? _3v3RanksBgp : _soloRanksBgp;
        int i = 0;
        foreach (var (id, lineGrid) in fightController.LineGrids)
        {
            var handler = _progressHandlers[i];
            // The starting progress is the fraction already destroyed; for example, 30 of 40 cells
            // left gives 1 - 0.75 = 0.25.
            handler.Init(id, _myUnion, teamMode, 1 - (float)lineGrid.DestroyableCellsCount / lineGrid.DestroyableCellsMaxCount);
            UpdateUnionProgress(handler, lineGrid);
            lineGrid.OnDestroyableCellCountChanged += OnDestroyableCellCountChanged;
            _lineGridUnionDictionary.Add(lineGrid, handler);
            handler.gameObject.SetActive(true);
            ++i;
        }

        // The number of bound grids is shown as the team total.
        _totalTeam.text = i.ToString();
        gameObject.SetActive(true);
        // Set last, so the UpdateUnionProgress calls in the loop above cannot start the hint
        // countdown during Init.
        _needShowHint = fightController.Map.IsPropsMode;
    }

    /// <summary>
    /// Plays the first Animation found on this object or its children each time the panel becomes
    /// active.
    /// </summary>
    private void OnEnable()
    {
        var animation = GetComponentInChildren<Animation>();
        if (animation != null)
        {
            animation.Play();
        }
    }

    private void OnDisable()
    {
        var animation = GetComponentInChildren<Animation>();
        if (animation != null)
        {
            animation.Stop();
        }
    }

    public void UnInit(IFightController fightController)
    {
        if (_hintTimer != null)
        {
            _hintTimer.Active = false;
            _hintTimer.OnTick -= OnHintTimerTick;
            _hintTimer.Destroy();
            _hintTimer = null;
        }
        foreach (var (id, lineGrid) in fightController.LineGrids)
        {
            lineGrid.OnDestroyableCellCountChanged -= OnDestroyableCellCountChanged;
        }
    }

    public void ResetState()
    {
        foreach (PvpProgressHandler handler in _progressHandlers)
        {
            handler.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
        _needShowHint = false;
    }

	private void OnDestroyableCellCountChanged(ILineGrid lineGrid, int count)
	{
		if (_lineGridUnionDictionary.TryGetValue(lineGrid, out var handler))
		{
			UpdateUnionProgress(handler, lineGrid);
		}
	}
	
	private void UpdateUnionProgress(PvpProgressHandler handler, ILineGrid lineGrid)
	{
		var progress = 1 - (float)lineGrid.DestroyableCellsCount / lineGrid.DestroyableCellsMaxCount;
		handler.SetProgress(progress);
		
		// The pooled list goes back to the pool in finally, even if building the ranking throws.
		var rankings = ListPool<Ranking>.Instance.Rent();
		try
		{
			// Ranks every grid in the current fight, not only the one that changed.
			foreach (var (id, grid) in Singleton<FightManager>.Instance.Controller.LineGrids)
			{
				var p = 1 - (float)grid.DestroyableCellsCount / grid.DestroyableCellsMaxCount;
				rankings.Add(new Ranking
				{
					Union = id,
					Progress = p,
					RemainCount = grid.DestroyableCellsCount
				});
			}

			// Sorts so that the grid with the largest cleared fraction comes first.
			rankings.Sort((a, b) =>
			{
				return a.Progress > b.Progress ? -1 : 1;
			});
			var first = rankings[0];
			for (int i = 0; i < rankings.Count; i++)
			{
				var rank = rankings[i];
				if (rank.Union == _myUnion)
				{
					// Ranks are shown 1-based.
					_myRanks.text = (1 + i).ToString();
					if (i > 0)
					{
						var prev = rankings[i - 1];
						// Example: with a condition of 10, trailing the union above by 12 cells
						// starts the countdown; at rank 1, or with a gap under 10, the countdown
						// stops.
						if (rank.RemainCount - prev.RemainCount >= _hintUsePropsCondition)
						{
							StartCountdownTime();
							break;
						}
					}
					StopCountdownTime();
					break;
				}
			}
		}
		finally
		{
			ListPool<Ranking>.Instance.Return(rankings);
		}
	}

	private void StopCountdownTime()
	{
		if (!_needShowHint)
		{
			return;
		}

		if (_hintTimer == null)
		{
			return;
		}

		// Stopping only deactivates the timer, which is kept so it can be reused.
		_hintTimer.Active = false;
	}

	private void StartCountdownTime()
	{
		if (!_needShowHint)
		{
			return;
		}
		if (_hintTimer == null)
		{
			// The timer is created the first time it is needed and reused until UnInit destroys
			// it.
			_hintTimer = TimerFactory.Instance.Create(TimerType.Unity, "ClearCompletionProgress.HintTimer");
			_hintTimer.OnTick += OnHintTimerTick;
			_hintTimer.Interval = _hintUsePropsInterval;
		}

		_hintTimer.Active = true;
	}

	private void OnHintTimerTick(ITimer timer)
	{
		// Deactivated first so the hint fires only once per countdown.
		timer.Active = false;
		UIBubbleHintView.ShowBubbleHint(GetComponent<RectTransform>(), Language.HintUsePropsToMakeTrouble, _autoCloseHintInterval);
		_needShowHint = false;
	}
}

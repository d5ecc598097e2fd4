/*
 * Displays the local player's score level. An IntObserver on the player passes a score to Refresh,
 * which looks it up in ScoreManager and shows the item's Name.
 */
using Models;
using UnityEngine;
using UnityEngine.UI;
using AppCore;

public class ScoreLevelLabel : MonoBehaviour
{
    [SerializeField]
    private Text _Label;
    [SerializeField]
    private IntObserver _Observer;
    public bool m_bIsSelf = false;

    public void SetIsSelf(bool bSelf)
    {
        m_bIsSelf = bSelf;
        if (m_bIsSelf)
        {
            _Observer.Events.AddListener(Refresh);
            _Observer.StartObserve(PlayerManager.Instance.MyPlayer);
        }
        else
        {
            _Observer.Events.RemoveListener(Refresh);
        }
    }


    void Awake()
    {
        SetIsSelf(m_bIsSelf);
        if (m_bIsSelf)
        {
            Refresh(PlayerManager.Instance.MyPlayer.Score);
        }
    }

    public void Refresh(int Value)
    {
        // The score itself is never shown; ScoreManager.GetItem maps it to an entry whose Name is
        // displayed.
        _Label.text = ScoreManager.Instance.GetItem(Value).Name;
    }

    void OnEnable()
    {
        // Observation restarts on every enable whatever m_bIsSelf is; only the Refresh listener
        // depends on it.
        _Observer.StartObserve(PlayerManager.Instance.MyPlayer);
    }

    void OnDisable()
    {
        _Observer.StopObserve();
    }
}

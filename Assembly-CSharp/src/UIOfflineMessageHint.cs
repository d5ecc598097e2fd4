using AppCore;
using AppCore.Controllers;
using Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unread-message marker: its Image is enabled while the latest fetch reports new items. It polls
/// on a timer for as long as it lives.
/// </summary>
public class UIOfflineMessageHint : MonoBehaviour
{
    public int m_TimerInterval;

    private ITimer m_Timer;

    private void Start()
    {
        // The guard keeps the timer and subscriptions from being created twice.
        if (m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.System);
            m_Timer.OnTick = OnTick;
            m_Timer.Interval = m_TimerInterval;
            m_Timer.Active = true;
            // The timer and the MessageBoard handlers are released at app exit or in OnDestroy,
            // whichever comes first.
            App.Instance.OnBeforeExit += OnBeforeExit;
            MessageBoard.Instance.OnGetLatestReceivedItems += OnGetLatestReceivedItems;
            MessageBoard.Instance.OnReadLatestReceivedItems += OnReadLatestReceivedItems;
            MessageBoard.Instance.GetLatestReceivedItems();
        }
    }

    private void OnReadLatestReceivedItems(MessageBoard arg1, int Error)
    {
        if (Error == 0)
        {
            // A successful read hides the marker, which lets OnTick resume polling.
            GetComponent<Image>().enabled = false;
        }
    }

    private void OnBeforeExit(App obj)
    {
        m_Timer.Destroy();
        MessageBoard.Instance.OnGetLatestReceivedItems -= OnGetLatestReceivedItems;
        MessageBoard.Instance.OnReadLatestReceivedItems -= OnReadLatestReceivedItems;
    }

    private void OnGetLatestReceivedItems(MessageBoard arg1, int Error, int Count)
    {
        if (Error == 0)
        {
            GetComponent<Image>().enabled = Count > 0;
        }
    }

    private void OnDestroy()
    {
        App.Instance.OnBeforeExit -= OnBeforeExit;
        if (m_Timer != null)
        {
            OnBeforeExit(App.Instance);
        }
    }

    private void OnTick(ITimer obj)
    {
        // Skips polling until a player exists.
        if (PlayerManager.Instance.MyPlayer == null)
        {
            return;
        }
        // Polls only while the marker is hidden and logged in. Once it shows, polling stops until
        // a read clears it.
        if (GetComponent<Image>().enabled == false && AuthController.Instance.IsLogined == true)
        {
            MessageBoard.Instance.GetLatestReceivedItems();
        }
    }
}

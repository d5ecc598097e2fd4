/*
 * Shows this object's Image only while some unlocked card of the player makes UICardItem.CanUp
 * return true. A system timer created in Start checks this every m_TimerInterval. Each tick hides
 * the image, then turns it back on at the first card that qualifies. The timer is destroyed either
 * when the app is about to exit or when the component is destroyed.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class UICardHint : MonoBehaviour
{
    public int m_TimerInterval;

    ITimer m_Timer;

    void Start()
    {
        if(m_Timer == null)
        {
            m_Timer = TimerFactory.Instance.Create(TimerType.System, "", false);
            m_Timer.OnTick = OnTick;
            m_Timer.Interval = m_TimerInterval;
            m_Timer.Active = true;
            App app = Singleton<App>.Instance;
            app.OnBeforeExit += OnBeforeExit;
        }
    }

    /// <summary>
    /// The timer is destroyed when the app exits or when this component is destroyed.
    /// </summary>
    private void OnBeforeExit(App obj)
    {
        m_Timer.Destroy();
        m_Timer = null;
    }

    private void OnDestroy()
    {
        App app = Singleton<App>.Instance;
        app.OnBeforeExit -= OnBeforeExit;
        // The timer is already gone if the app-exit handler ran first; the null check keeps it
        // from being destroyed twice.
        if (m_Timer != null)
        {
            OnBeforeExit(app);
        }
    }

    private void OnTick(ITimer obj)
    {
        // With no player loaded, the tick is skipped and the image keeps its last state.
        if (PlayerManager.Instance.MyPlayer == null)
        {
            return;
        }

        Image image = GetComponent<Image>();
        image.enabled = false;
        foreach (var pair in PlayerManager.Instance.MyPlayer.PropsCards)
        {
            if(PlayerManager.Instance.MyPlayer.IsUnlockedPropsCard(pair.Value.DefineName))
            {
                if (UICardItem.CanUp(pair.Value))
                {
                    image.enabled = true;
                    return;
                }
            }
        }
    }
}

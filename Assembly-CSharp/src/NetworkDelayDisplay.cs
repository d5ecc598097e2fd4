/*
 * Shows network delay as one of five signal icons, fed by the NetPinger singleton while enabled:
 * OnEnable subscribes and shows the current time at once, and OnDisable unsubscribes.
 */
using UnityEngine.UI;
using UnityEngine;
using AppCore;
using Common;

public class NetworkDelayDisplay : MonoBehaviour
{
    [Range(0, 1)]
    [SerializeField]
    private float mixPercent = 0.15f;

    [HideInInspector]
    [SerializeField]
    private float _normalDelay = 100;

    [HideInInspector]
    [SerializeField]
    private float _maxValue = 400;

    [SerializeField]
    private Image m_imgIcon;

    [SerializeField]
    private Sprite[] m_Sprites;

    [HideInInspector]
    [SerializeField]
    private float _delay;

    public void SetDelay(long value)
    {
        // With _maxValue 400, delay 0 gives a percent of 1.0 and sprite 4, 100 gives 0.75 and
        // sprite 3, and 400 gives 0, raised to mixPercent 0.15, and sprite 0. m_Sprites needs at
        // least five entries, and index 0 is used for the highest delay.
        float delay = Mathf.Clamp(value, 0, _maxValue);
        _delay = delay;
        float Percent = (_maxValue - _delay) / _maxValue;
        Percent = Mathf.Clamp(Percent, mixPercent, 1);
        
        if (Percent < 0.2f)
        {
            m_imgIcon.sprite = m_Sprites[0];
        }
        else if (Percent >= 0.2f && Percent < 0.4f)
        {
            m_imgIcon.sprite = m_Sprites[1];
        }
        else if (Percent >= 0.4f && Percent < 0.6f)
        {
            m_imgIcon.sprite = m_Sprites[2];
        }
        else if (Percent >= 0.6f && Percent < 0.8f)
        {
            m_imgIcon.sprite = m_Sprites[3];
        }
        else
        {
            m_imgIcon.sprite = m_Sprites[4];
        }
    }

    [ContextMenu("应用，编辑器使用")]
    public void Refresh()
    {
        // Reapplies the stored delay from the editor context menu after fields are changed.
        SetDelay((long)_delay);
    }

    void OnEnable()
    {
        Singleton<NetPinger>.Instance.OnTimeChanged += OnTimeChanged;
        SetDelay(Singleton<NetPinger>.Instance.Time);
    }

    void OnDisable()
    {
        Singleton<NetPinger>.Instance.OnTimeChanged -= OnTimeChanged;
    }

    void OnTimeChanged(NetPinger netPinger)
    {
        SetDelay(netPinger.Time);
    }

    public void OnClickShowPing()
    {
        HintUtility.ShowHint(string.Format(Language.CurrentPing, Singleton<NetPinger>.Instance.Time));
    }
}

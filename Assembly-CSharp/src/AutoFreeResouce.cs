/*
 * Returns its game object to the pool a set time after the object is enabled, then raises a
 * serialized event. OnEnable schedules OnTimerEvent with Invoke after WaitSeconds, and turning
 * EnableAutoFree off cancels a pending call. An empty ResName logs an error and skips both the
 * release and the event.
 */
using AppCore.Common;
using UnityEngine;
using UnityEngine.Events;

public class AutoFreeResouce : MonoBehaviour
{
    public float WaitSeconds = 3.0f;
    public string ResName;
    private bool m_bEnableAutoFree = true;

    [SerializeField]
    private OnResFree onFreeEvent;
    /// <summary>
    /// Counts constructor calls across all instances and appears only in the error message.
    /// </summary>
    static int id;
    private AutoFreeResouce()
    {
        id++;
    }

    public void OnTimerEvent()
    {
        if (string.IsNullOrEmpty(ResName) || ResName.Length == 0)
        {
            UnityEngine.Debug.LogError("AutoFreeResouce.OnTimerEvent ResName is empty: " + StringUtils.GetFullPathParent(gameObject) + "|||GameObjectName:" + gameObject.name + " :" + id);
            return;
        }

        GameObjectPool.Free(gameObject);
        onFreeEvent.Invoke();
    }

    public bool EnableAutoFree
    {
        get
        {
            return m_bEnableAutoFree;
        }
        set
        {
            if (m_bEnableAutoFree == value)
                return;

            m_bEnableAutoFree = value;
            if (!m_bEnableAutoFree)
            {
                CancelInvoke("OnTimerEvent");
            }
        }
    }

    void OnEnable()
    {
        if (m_bEnableAutoFree)
        {
            Invoke("OnTimerEvent", WaitSeconds);
        }
    }

    [System.Serializable]
    class OnResFree : UnityEvent { }
}

/*
 * Shows an integer property of the local player in a text label: the observer is bound to the
 * player while the component is enabled, and its change events rewrite the label.
 */
using AppCore;
using UnityEngine;
using UnityEngine.UI;
using Common;

public class IntPropertyLabel : MonoBehaviour
{
    [SerializeField]
    private Text _Label;
    [SerializeField]
    private IntObserver _Observer;
    [SerializeField]
    private string m_Format = "";
    void Awake()
    {
        _Observer.Events.AddListener((int name) =>
        {
            // An empty m_Format uses default conversion; otherwise it is a .NET numeric format
            // string, so "D3" turns 7 into "007".
            if (m_Format != "")
            {
                _Label.text = name.ToString(m_Format);
            }
            else
            {
                _Label.text = name.ToString();
            }
        });
    }
    void OnEnable()
    {
        _Observer.StartObserve(Singleton<PlayerManager>.Instance.MyPlayer);
    }
    void OnDisable()
    {
        _Observer.StopObserve();
    }
}

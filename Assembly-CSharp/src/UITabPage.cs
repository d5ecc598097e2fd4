using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 标签页
/// A row of tabs (Toggles, normally in one ToggleGroup) under this object. ActivePage turns a tab
/// on by its name (e.g. "togService") or index; the tab's own onValueChanged listeners then run as
/// for a click. UITogglePage pages under this object are shown while their tab is on.
/// </summary>
public class UITabPage : MonoBehaviour
{
    /// <summary>
    /// The tabs in order; when empty, every Toggle under this object is a tab.
    /// </summary>
    [SerializeField]
    private List<Toggle> _toggles = new List<Toggle>();

    private UITogglePage[] _pages;

    public Toggle ActiveToggle { get; private set; }

    private void Awake()
    {
        CollectTabs();
    }

    private void CollectTabs()
    {
        if (_pages != null)
        {
            return;
        }

        if (_toggles == null)
        {
            _toggles = new List<Toggle>();
        }
        if (_toggles.Count == 0)
        {
            _toggles.AddRange(GetComponentsInChildren<Toggle>(true));
        }

        _pages = GetComponentsInChildren<UITogglePage>(true);
        // A page follows its tab also when the player clicks the tab.
        foreach (var page in _pages)
        {
            var p = page;
            if (p.Toggle != null)
            {
                p.Toggle.onValueChanged.AddListener(isOn =>
                {
                    if (p != null)
                    {
                        p.gameObject.SetActive(isOn);
                    }
                });
            }
        }
    }

    /// <summary>
    /// Turns on the tab of that name and shows its page. An unknown name changes nothing.
    /// </summary>
    public void ActivePage(string name)
    {
        CollectTabs();
        if (string.IsNullOrEmpty(name))
        {
            return;
        }

        Toggle toggle = null;
        foreach (var t in _toggles)
        {
            if (t != null && t.name == name)
            {
                toggle = t;
                break;
            }
        }

        if (toggle == null)
        {
            // The name may be a page's name instead of its tab's.
            foreach (var page in _pages)
            {
                if (page.Matches(null, name))
                {
                    toggle = page.Toggle;
                    break;
                }
            }
        }

        if (toggle == null)
        {
            Debug.LogWarning(string.Format("{0}: no tab named {1}", gameObject.name, name));
            return;
        }

        Active(toggle, name);
    }

    /// <summary>
    /// Turns on the tab at that index (in the order of the tabs).
    /// </summary>
    public void ActivePage(int index)
    {
        CollectTabs();
        if (index < 0 || index >= _toggles.Count || _toggles[index] == null)
        {
            Debug.LogWarning(string.Format("{0}: no tab at {1}", gameObject.name, index));
            return;
        }

        Active(_toggles[index], _toggles[index].name);
    }

    private void Active(Toggle toggle, string name)
    {
        ActiveToggle = toggle;
        // Listeners run only when the value changes, so the pages are also set here: a view may
        // have hidden them while its tab stayed on.
        toggle.isOn = true;
        foreach (var page in _pages)
        {
            page.gameObject.SetActive(page.Matches(toggle, name));
        }
    }
}

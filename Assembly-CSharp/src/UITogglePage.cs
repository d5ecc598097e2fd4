using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 标签子页
/// A page of a UITabPage, shown while its tab (a Toggle) is on. The UITabPage above it does the
/// showing and hiding, so an inactive page still follows its tab.
/// </summary>
public class UITogglePage : MonoBehaviour
{
    [SerializeField]
    private Toggle _toggle;

    /// <summary>
    /// The tab that shows this page.
    /// </summary>
    public Toggle Toggle { get { return _toggle; } }

    /// <summary>
    /// True when the tab is the given toggle, or has the given name (the names callers pass to
    /// UITabPage.ActivePage, e.g. "togService"), or this page has that name.
    /// </summary>
    public bool Matches(Toggle toggle, string name)
    {
        if (toggle != null && _toggle == toggle)
        {
            return true;
        }
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }
        return (_toggle != null && _toggle.name == name) || gameObject.name == name;
    }
}

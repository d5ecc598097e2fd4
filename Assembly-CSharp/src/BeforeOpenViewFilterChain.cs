/*
 * Holds an ordered list of IBeforeOpenViewFilter objects and asks each one whether a named view
 * may open; one refusal is enough to block the open.
 */
using System.Collections.Generic;
/// <summary>
/// 在打开界面之前 提供一个过滤器 过滤掉某些界面的打开
/// </summary>


public class BeforeOpenViewFilterChain
{
    public List<IBeforeOpenViewFilter> m_filters = new List<IBeforeOpenViewFilter>();

    public void AddFilter(IBeforeOpenViewFilter filter)
    {
        m_filters.Add(filter);
    }

    public void RemoveFilter(IBeforeOpenViewFilter filter)
    {
        m_filters.Remove(filter);
    }

    /// <summary>
    /// Stops at the first filter that returns false. With no filters registered, every view is
    /// allowed.
    /// </summary>
    public bool DoFilter(string viewName)
    {
        foreach (IBeforeOpenViewFilter iter in m_filters)
        {
            if(!iter.CanOpen(viewName))
            {
                return false;
            }
        }

        return true;
    }
}

/// <summary>
/// Gives a filter a veto over opening a view by name; false means do not open it.
/// </summary>
public interface IBeforeOpenViewFilter
{
    /// <summary>
    /// 检查是否能打开该界面
    /// </summary>
    /// <param name="viewName"></param>
    /// <returns></returns>
    bool CanOpen(string viewName);
}

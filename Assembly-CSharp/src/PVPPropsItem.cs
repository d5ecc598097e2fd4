/// <summary>
/// A PVP fight props item that only adds the path of its prefab resource.
/// </summary>
public class PVPPropsItem : BasePropsItem
{
    public const string RES_PATH = "Views/Fight/PVPPropsItem";
}

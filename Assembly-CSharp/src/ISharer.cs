/// <summary>
/// Declares a sharer that shares text content together with a path.
/// </summary>
public interface ISharer
{
    void Share(string path,string content);
}

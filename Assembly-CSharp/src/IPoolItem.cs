/// <summary>
/// An item that a pool item behaviour hands out and takes back.
/// </summary>
public interface IPoolItem
{
}

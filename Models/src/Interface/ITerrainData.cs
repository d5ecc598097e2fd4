namespace Models.Interface
{
    /// <summary>
    /// Marks the terrain data of a board (rivers, tides) that TerrainContrller starts from.
    /// </summary>
    public interface ITerrainData
    {
    }
}

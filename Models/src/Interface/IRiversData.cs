/*
 * Terrain data that carries an array of river paths.
 */
namespace Models.Interface
{
    public interface IRiversData : ITerrainData
    {
        IRiverPath[] RiversData { get; }
    }
}

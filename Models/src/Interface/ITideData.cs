/*
 * Terrain data for a tide: its flow interval and LinePoint array.
 */
namespace Models.Interface
{
    public interface ITideData : ITerrainData
    {
        int FLowInterval { get; }
        LinePoint[] Points { get; }
    }
}

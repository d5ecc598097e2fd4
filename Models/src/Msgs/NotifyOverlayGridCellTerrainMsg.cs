/*
 * Notification that sets one Terrain value on the points in Points for the line grid with id
 * LineGridId. Points may be null if left unset.
 */
using Models.Interface;
using MessagePack;
using Network;
using System.Collections.Generic;

namespace Models.Msgs
{
    [NetMessage((ushort)MessageNumber.G2C_NotifyOverlayGridCellTerrain)]
    [MessagePackObject()]
    public struct NotifyOverlayGridCellTerrainMsg
    {
        [Key(0)]
        public long LineGridId;

        [Key(1)]
        public List<LinePoint> Points;

        [Key(2)]
        public Terrain Terrain;
    }
}

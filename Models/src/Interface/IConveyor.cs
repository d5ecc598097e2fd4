/*
 * Exposes conveyor points as an array of start and end point pairs.
 */
using System.Net.Sockets;
namespace Models.Interface
{
    public interface IConveyor
    {
        LinePointPair[] ConveyorPoints { get; }
    }
}

/*
 * MessagePack pair of start and end points, keyed 0 and 1.
 */
using MessagePack;
using Newtonsoft.Json;

namespace Models
{
    [MessagePackObject(false)]
    public struct LinePointPair
    {
        [Key(0)] public LinePoint StartPoint;
        [Key(1)] public LinePoint EndPoint;
    }
}

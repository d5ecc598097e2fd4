/*
 * Config data for a tide: the tick interval and the grid points it covers.
 */
using Models.Interface;

namespace Models
{
    public class TideData : ITideData
    {
        public int FLowInterval { get; set; }
        public LinePoint[] Points {get;set;}
    }
}

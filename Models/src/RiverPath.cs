/*
 * Plain holder of a flow interval and ordered point path that River reads.
 */
using Models.Interface;

namespace Models
{
	public class RiverPath : IRiverPath
	{
		public int FLowInterval { get; set; }

		public LinePoint[] Path { get; set; }
	}
}

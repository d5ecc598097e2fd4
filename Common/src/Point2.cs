/*
 * Integer 2D point with value equality: two points are equal exactly when both x and y match, and
 * the == and != operators use that comparison.
 */
using System;

namespace Common
{
	public struct Point2: IEquatable<Point2>
	{
		public int x;
		public int y;

		public Point2(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

        public Point2(Point2 p)
        {
            this.x = p.x;
            this.y = p.y;
        }

        public bool Equals(Point2 other)
        {
            return x == other.x && y == other.y;
        }

        public static bool operator ==(Point2 lhs, Point2 rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(Point2 lhs, Point2 rhs)
        {
            return !lhs.Equals(rhs);
        }
    }
}

/*
 * Axis-aligned integer rectangle given by two corners, with a containment test that excludes the
 * border, a bounding-box merge and size helpers.
 */
using System;

namespace Common
{
    public struct Rect2
    {
        public Point2 TopLeft;
        public Point2 BottomRight;

        public Rect2(Point2 topLeft, Point2 bottomRight)
        {
            TopLeft = topLeft;
            BottomRight = bottomRight;
        }

        /// <summary>
        /// The strict comparisons exclude the border. With corners (0,0) and (10,10), the point
        /// (5,5) is inside, but (0,5) and (10,5) are not.
        /// </summary>
        public bool InRect(Point2 p)
        {
            return (p.x > TopLeft.x && p.y > TopLeft.y && p.x < BottomRight.x && p.y < BottomRight.y);
        }

        public bool InRect(int x, int y)
        {
            return (x > TopLeft.x && y > TopLeft.y && x < BottomRight.x && y < BottomRight.y);
        }

        /// <summary>
        /// Builds the smallest rectangle covering both by taking the minimum of the top-left
        /// coordinates and the maximum of the bottom-right ones. For example, (0,0)-(4,4) merged
        /// with (2,2)-(8,6) gives (0,0)-(8,6).
        /// </summary>
        public Rect2 Merge(Rect2 rect)
        {
            var newRect = new Rect2();
            newRect.TopLeft.x = Math.Min(TopLeft.x, rect.TopLeft.x);
            newRect.TopLeft.y = Math.Min(TopLeft.y, rect.TopLeft.y);
            newRect.BottomRight.x = Math.Max(BottomRight.x, rect.BottomRight.x);
            newRect.BottomRight.y = Math.Max(BottomRight.y, rect.BottomRight.y);

            return newRect;
        }

        /// <summary>
        /// A plain difference of corners, so swapped corners give a negative width or height.
        /// </summary>
        public int GetWidth()
        {
            return BottomRight.x - TopLeft.x;
        }

        public int GetHeight()
        {
            return BottomRight.y - TopLeft.y;
        }
    }
}

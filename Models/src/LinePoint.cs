/*
 * Holds a grid position as a row and a column that MessagePack can serialize, and compares
 * positions field by field.
 */
using MessagePack;

namespace Models
{
    [MessagePackObject]
    public struct LinePoint
    {
        /// <summary>
        /// Row is written under key 0 and Col under key 1, so renumbering the keys changes the
        /// serialized form.
        /// </summary>
        [MessagePack.Key(0)]
        public int Row { get; set; }
        [MessagePack.Key(1)]
        public int Col { get; set; }

        public LinePoint(int row, int col)
        {
            this.Row = row;
            this.Col = col;
        }

        public bool Equals(LinePoint other)
        {
            return this.Row == other.Row && this.Col == other.Col;
        }

        public static bool operator==(LinePoint lhs, LinePoint rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator!=(LinePoint lhs, LinePoint rhs)
        {
            return !lhs.Equals(rhs);
        }

        /// <summary>
        /// Gives the offset between two points: (3,5) minus (1,2) is (2,3), and adding (2,3) back
        /// to (1,2) returns (3,5).
        /// </summary>
        public static LinePoint operator-(LinePoint lhs, LinePoint rhs)
        {
            return new LinePoint(lhs.Row - rhs.Row, lhs.Col - rhs.Col);
        }

        public static LinePoint operator+(LinePoint lhs, LinePoint rhs)
        {
            return new LinePoint(lhs.Row + rhs.Row, lhs.Col + rhs.Col);
        }
    }
}

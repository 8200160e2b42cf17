using System;
using System.Linq;

namespace Dorretor.AST
{
    [Serializable]
    public class Point : IComparable<Point>
    {
        public Point(int line, int column)
        {
            Line = line;
            Column = column;
        }

        public int Line { get; }
        public int Column { get; }

        public override string ToString()
        {
            return $"{Line}:{Column}";
        }

        public int CompareTo(Point other)
        {
            // Points are ordered by line and then by column. Subtracting the values gives the sign
            // the comparison needs.
            if (Line == other.Line) return Column - other.Column;
            return Line - other.Line;
        }
        public static bool operator >(Point left, Point right)
        {
            return left.CompareTo(right) > 0;
        }
        public static bool operator <(Point left, Point right)
        {
            return left.CompareTo(right) < 0;
        }
        public Position AsPosition => new Position(this, this);
        /// <summary>
        /// Moves a point past some text. Each newline adds a line and restarts the column, and the
        /// last segment's length is added to the column.
        /// </summary>
        public static Point operator +(Point point, string text)
        {
            if (string.IsNullOrEmpty(text)) return point;
            var lines = text.Split('\n');
            var lastLine = lines.Last().Replace("\r", string.Empty);
            // Example: point 3:5 plus "ab\ncd" gives 4:2, because the column is reset after a
            // newline.
            var startColumn = lines.Length > 1 ? 0 : point.Column;
            return new Point(point.Line + lines.Length - 1, startColumn + lastLine.Length);
        }
    } 
}

/*
 * Holds a source span as a start and an end Point, for example printed as "Start3:5 - End4:2".
 */
using System;

namespace Dorretor.AST
{
    [Serializable]
    public class Position
    {
        public Position(Point start, Point end)
        {
            Start = start;
            End = end;
        }

        public Point Start { get; }
        public Point End { get; }

        public override string ToString()
        {
            return $"Start{Start.Line}:{Start.Column} - End{End.Line}:{End.Column}";
        }
    } 
}

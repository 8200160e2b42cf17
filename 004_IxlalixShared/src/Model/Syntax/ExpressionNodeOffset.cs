/*
 * Holds a start offset, an end offset and a length, all set once by the constructor. Length is
 * stored as given, not derived from the offsets. ToString gives "start,end,length", for example
 * "3,7,5".
 */
namespace Ixlalix.Shared.Model.Syntax;

public class ExpressionNodeOffset
{
    public int StartOffset { get; init; }
    public int EndOffset { get; init; }
    public int Length { get; init; }

    public ExpressionNodeOffset(int startOffset, int endOffset, int length)
    {
        StartOffset = startOffset;
        EndOffset = endOffset;
        Length = length;
    }

    public override string ToString()
        => $"{StartOffset},{EndOffset},{Length}";
}

/*
 * Holds a settable line-column span. ToString prints the four numbers separated by commas, for
 * example "1,5,1,12".
 */
namespace Ixlalix.Shared.Model.Syntax;

public class ExpressionNodePosition
{
    public int StartLine { get; set; }
    public int StartColumn { get; set; }
    public int EndLine { get; set; }
    public int EndColumn { get; set; }

    public override string ToString()
        => $"{StartLine},{StartColumn},{EndLine},{EndColumn}";
}


/*
 * Carries the parts of an expression complexity score: the measured lengths and counts, whether
 * the expression is scorable, and the resulting Score, which ExpressionViewModel exposes as
 * ComplexityScore.
 */
namespace Ixlalix.Shared.ViewModels
{
    public class ExpressionComplexityScoreViewModel
    {
        public bool IsScorable { get; set; }
        public int DefExpandedLength { get; set; }
        public int ExpressionLengthScore { get; set; }
        public int ExpressionIdentifierCount { get; set; }
        public int DseCount { get; set; }
        public int FunctionCount { get; set; }
        public int FunctionNestingDepth { get; set; }
        public int SetExpressionCount { get; set; }
        public int AdvancedFunctionCount { get; set; }
        public int Score { get; set; }
    }
}

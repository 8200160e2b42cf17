/*
 * Copies an expression complexity score's counts, lengths, nesting depth and final score into a
 * view model. A missing score is mapped to a default, empty view model instead of failing.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapExpressionComplexityScoreExt
{
    public static ExpressionComplexityScoreViewModel ToView(this ExpressionComplexityScore complexityScore)
    {
        // Extension methods can be invoked on a null reference. This check lets callers map an
        // absent score without testing for null first.
        if (complexityScore == null)
        {
            return new ExpressionComplexityScoreViewModel();
        }

        return new ExpressionComplexityScoreViewModel()
        {
            AdvancedFunctionCount = complexityScore.AdvancedFunctionCount,
            DefExpandedLength = complexityScore.DefExpandedLength,
            DseCount = complexityScore.DseCount,
            ExpressionIdentifierCount = complexityScore.ExpressionIdentifierCount,
            ExpressionLengthScore = complexityScore.ExpressionLengthScore,
            FunctionCount = complexityScore.FunctionCount,
            FunctionNestingDepth = complexityScore.FunctionNestingDepth,
            IsScorable = complexityScore.IsScorable,
            Score = complexityScore.Score,
            SetExpressionCount = complexityScore.SetExpressionCount,
        };
    }
}

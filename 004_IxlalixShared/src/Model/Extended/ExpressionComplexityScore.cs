/*
 * Scores how complex a parsed expression is by adding several counts taken from the expression and
 * its ParsedElements. FromExpression is what fills the counts. The constructor only sets defaults
 * (Score -1, IsScorable false), which is also what callers get for input that cannot be scored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlalix.Shared.Model.Extended
{
    public class ExpressionComplexityScore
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

        public ExpressionComplexityScore()
        {
            this.IsScorable = false;
            this.DefExpandedLength = 0;
            this.ExpressionLengthScore = 0;
            this.ExpressionIdentifierCount = 0;
            this.DseCount = 0;
            this.FunctionCount = 0;
            this.FunctionNestingDepth = 0;
            this.SetExpressionCount = 0;
            this.AdvancedFunctionCount = 0;
            // -1 stays on any expression that is not scored, which keeps it apart from a scored
            // total.
            this.Score = -1;

        }
        public static ExpressionComplexityScore FromExpression(ExpressionMetaBase expr)
        {
            var pslsd = new ExpressionComplexityScore();

            // A null expression, or one without ParsedElements, gets the defaults back unchanged.
            if ((expr == null) || (expr.ParsedElements == null))
            {
                return pslsd;
            }

            // Only score "expressions that are scorable"
            if ((expr.ParsedElements.DefParsingStrategy == Enums.ParsingStrategy.None) && (expr.ParsedElements.ExpandedDefParsingStrategy == Enums.ParsingStrategy.None))
            {
                // Expression is scorable
                pslsd.IsScorable = true;


                // List of "advanced" functions to target
                var advancedfunctionsToSearch = new string[] { "aggr", "rank", "firstsortedvalue", "above", "below" };

                // Expression length attributes
                pslsd.DefExpandedLength = expr.DefExpanded?.Length ?? 0;
                // Integer division by 100: 250 characters give 2, 99 give 0, and a null
                // DefExpanded counts as length 0.
                pslsd.ExpressionLengthScore = pslsd.DefExpandedLength / 100;

                // Set element and function attributes
                pslsd.ExpressionIdentifierCount = expr.ExpressionIdentifiers?.Count ?? 0;
                pslsd.DseCount = expr.ParsedElements?.DseCount ?? 0;
                pslsd.FunctionCount = expr.ParsedElements?.FunctionCount ?? 0;
                pslsd.FunctionNestingDepth = expr.ParsedElements?.FunctionNestingDepth ?? 0;
                pslsd.SetExpressionCount = expr.ParsedElements?.SetExpressionCount ?? 0;
                // Names come from the expression's Functions list of FunctionMeta, not from the
                // ParsedElements.Functions set.
                IEnumerable<string> functionNames = expr.Functions?.Select(f => f.Name)
                    ?? Enumerable.Empty<string>();
                // Intersect treats both sides as sets and uses the default case-sensitive
                // comparison. Each of the five names therefore counts at most once, and only in
                // lower case: functions named aggr, aggr and Rank give 1.
                pslsd.AdvancedFunctionCount = advancedfunctionsToSearch.Intersect(functionNames).Count();

                // Calculate score
                int score = 0;
                // Every part has weight one. Example: 250 characters (2), 3 identifiers, DseCount
                // 1, 4 functions, depth 2, 1 set expression and 1 advanced function add up to 14.
                score = score + pslsd.ExpressionLengthScore;
                score = score + pslsd.ExpressionIdentifierCount;
                score = score + pslsd.DseCount;
                score = score + pslsd.FunctionCount;
                score = score + pslsd.FunctionNestingDepth;
                score = score + pslsd.SetExpressionCount;
                score = score + pslsd.AdvancedFunctionCount;
                pslsd.Score = score;
            }
            else
            {
                // This expression parsing strategy is setting this expression to be unscorable
                pslsd.IsScorable = false;
                // A parsing strategy other than None on either definition makes the expression
                // unscorable, so Score stays -1.
                pslsd.Score = -1;
            }
            return pslsd;
        }

    }
}

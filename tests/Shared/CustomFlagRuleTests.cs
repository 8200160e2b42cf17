/*
 * Checks that a custom flag rule with And/Or conditions flags exactly the matching variables and
 * labels each flag with the rule's name.
 */
using Ixlalix.Service.MetaAnalyzers.Analyzers;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Tests.Shared;

public class CustomFlagRuleTests
{
    [Fact]
    public void Rule_FlagsObjectsMatchingItsConditions()
    {
        // Traced against the rule: vSales starts with v and its Def contains sum, so it matches.
        // vToday fails Contains but is script created, so it matches. xSum fails StartsWith and is
        // not script created. vOne fails Contains and is not script created.
        var model = new MetaModel
        {
            Variables =
            [
                new VariableMeta { Name = "vSales", Def = "Sum(Sales)" },
                new VariableMeta { Name = "vToday", Def = "Today()", IsScriptCreated = true },
                new VariableMeta { Name = "xSum", Def = "Sum(1)" },
                new VariableMeta { Name = "vOne", Def = "1" }
            ]
        };
        // Name starts with v AND Def contains sum, OR the variable is script created.
        var rule = new CustomFlagRule
        {
            Name = "Sum variables",
            TargetMetaType = "VariableMeta",
            Conditions =
            [
                new CustomFlagCondition { PropertyName = "Name", Operator = ComparisonOperator.StartsWith, Value = "v" },
                new CustomFlagCondition { Connector = ConditionLogic.And, PropertyName = "Def", Operator = ComparisonOperator.Contains, Value = "sum" },
                new CustomFlagCondition { Connector = ConditionLogic.Or, PropertyName = "IsScriptCreated", Operator = ComparisonOperator.Equals, Value = "true" }
            ]
        };

        // A CancellationToken.None is passed, so the analysis runs to the end.
        CustomFlagsAnalyzer.SetFlags(model, new CustomFlagRuleSet { Rules = [rule] }, CancellationToken.None);

        // Names are sorted so that the order in which the analyzer adds flags does not matter.
        var flagged = model.AnalysisFlags.Select(f => ((VariableMeta)f.RefObject).Name).OrderBy(n => n);
        // vSales matching shows that Contains ignores case here, because its Def holds Sum with a
        // capital S and the condition value is sum.
        Assert.Equal(["vSales", "vToday"], flagged);
        Assert.All(model.AnalysisFlags, f => Assert.Equal("Sum variables", f.CustomLabel));
    }
}

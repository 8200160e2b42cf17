/*
 * Maps the dotted path of a property inside an object definition to a readable name for where an
 * expression or dimension sits. It also tells whether a path may hold a master measure. Every test
 * goes through IsMatch, which is a case-insensitive, unanchored regular-expression search with a
 * ten-second timeout. It uses the static Regex methods and their shared pattern cache, and a
 * search that runs past the timeout throws RegexMatchTimeoutException instead of falling through.
 */
using NLog;
using Ixlalix.Shared.ViewModels;
using System.Text.RegularExpressions;

namespace Ixlalix.Shared.Mapping;

public static class MetaPropertyLocationMap
{
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    // private
    private static bool IsMatch(string input, string pattern) => Regex.IsMatch(input, pattern, RegexOptions.Compiled | RegexOptions.IgnoreCase, TimeSpan.FromSeconds(10));

    // public
    public static string ExpressionDisplayName(string propPath)
    {
        // The static Regex methods cache parsed patterns for the whole process. Raising the size
        // from the default of 15 to 60 keeps every pattern in this class cached. The setting is
        // global, so it also applies to any other caller of the static Regex methods.
        Regex.CacheSize = 60;
        // Arms are tried from top to bottom and the first match wins, so order matters. For
        // example, qLayoutExclude.qHyperCubeDef.qMeasures.qDef.qDef becomes Alternative Measures
        // before the later Measures arm is reached. Patterns are unanchored and unescaped dots
        // match any character, so .*action.* catches any path that contains action in any case. A
        // path that matches no arm is returned unchanged.
        return propPath switch
        {
            "" => "",
            _ when IsMatch(propPath, ".*action.*") => "Action",
            _ when IsMatch(propPath, "navigation.*.qStringExpression.qExpr") => "Navigation",
            _ when IsMatch(propPath, ".*qLayoutExclude.*\\.qMeasures.qDef.qDef") => "Alternative Measures",
            _ when IsMatch(propPath, ".*Axis.*qExpr") => "Axis",
            _ when IsMatch(propPath, ".*Axes.*qExpr") => "Axis",
            _ when IsMatch(propPath, ".*qCalcCond.*") => "Calculation Condition",
            "calcCondition.qCond.qStringExpression.qExpr" => "Calculation Condition",
            _ when IsMatch(propPath, ".*color.*") => "Color Expression",
            _ when IsMatch(propPath, "props\\..*Date\\.qStringExpression\\.qExpr") => "Date",
            _ when IsMatch(propPath, "props\\.today\\.qStringExpression\\.qExpr") => "Date",
            _ when IsMatch(propPath, ".*conditionalColoring.segments.*") => "Segment Limit",
            _ when IsMatch(propPath, ".*descriptionExpression\\.qStringExpression\\.qExpr") => "Description",
            _ when IsMatch(propPath, ".*qDimensions.qAttributeExpressions.qExpression") => "Dimension Attribute",
            _ when IsMatch(propPath, ".*qDimensions.qDef.qLabelExpression") => "Dimension Label",
            "enabledCondition.qValueExpression.qExpr" => "Enable Condition",
            _ when IsMatch(propPath, ".*footnote.qStringExpression.qExpr") => "Footnote",
            _ when IsMatch(propPath, ".*LabelExpression") => "Label",
            _ when IsMatch(propPath, ".*.label.qStringExpression.qExpr") => "Label",
            _ when IsMatch(propPath, ".*.displayName.qStringExpression.qExpr") => "Label",
            _ when IsMatch(propPath, ".*qMeasures.qDef.qDef") => "Measures",
            _ when IsMatch(propPath, ".*qMeasures.qLibraryId") => "Measures",
            _ when IsMatch(propPath, ".*qHyperCubeDef.qMeasures.qDef.qLabelExpression") => "Measure Label",
            _ when IsMatch(propPath, ".*props.maxDate.qStringExpression.qExpr") => "Max Date property",
            _ when IsMatch(propPath, ".*props.minDate.qStringExpression.qExpr") => "Min Date property",
            _ when IsMatch(propPath, ".*qHyperCubeDef.qMeasures.qAttributeExpressions.qExpression") => "Measure Attribute",
            _ when IsMatch(propPath, ".*moneyFormat.*qExpr") => "Money Format",
            _ when IsMatch(propPath, ".*outliers.*") => "Outliers",
            _ when IsMatch(propPath, ".*props.startDate.qStringExpression.qExpr") => "Start Date property",
            _ when IsMatch(propPath, ".*qHyperCubeDef.qMeasures.qDef.showIf.qStringExpression.qExpr") => "Show Condition",
            _ when IsMatch(propPath, ".*.showCondition.qStringExpression.qExpr") => "Show Condition",
            _ when IsMatch(propPath, ".*.condition.*qExpr") => "Show Condition",
            _ when IsMatch(propPath, ".*.ShowHide.*qExpr") => "Show Condition",
            "children.condition.qStringExpression.qExpr" => "Show Condition",
            "showCondition.qStringExpression.qExpr" => "Show Condition",
            _ when IsMatch(propPath, ".*refLineExpr\\.label\\..*") => "Reference Line Label",
            _ when IsMatch(propPath, ".*refLineExpr\\.value\\..*") => "Reference Line Value",
            _ when IsMatch(propPath, ".*qDef.qSortCriterias.qExpression.qv") => "Sort Expression",
            "qHyperCubeDef.qMeasures.qSortBy.qExpression.qv" => "Sort Expression",
            _ when IsMatch(propPath, ".*sorting.*") => "Sort Expression",
            _ when IsMatch(propPath, ".*subtitle.qStringExpression.qExpr") => "Subtitle",
            _ when IsMatch(propPath, ".*tooltip.*") => "Tooltip",
            _ when IsMatch(propPath, ".*totals.label.qStringExpression.qExpr") => "Totals Label",
            _ when IsMatch(propPath, ".*title.qStringExpression.qExpr") => "Title",
            _ when IsMatch(propPath, ".*navigation.websiteUrl.qStringExpression.qExpr") => "URL",
            _ when IsMatch(propPath, ".*alternatives.value.qStringExpression.qExpr") => "Value",
            _ when IsMatch(propPath, ".*variableValue.qStringExpression.qExpr") => "Variable-Input Value",
            _ when IsMatch(propPath, ".*dynamicvalues.qStringExpression.qExpr") => "Variable-Input Value",
            _ when IsMatch(propPath, ".*qHyperCubeDef.qContextSetExpression") => "Chart Filter",
            _ when IsMatch(propPath, ".*.size.expression.key") => "Size Expression",
            _ when IsMatch(propPath, ".*.locationOrLatitude.key") => "Map Location",
            _ when IsMatch(propPath, ".*.longitude.key") => "Map Location",
            "qHyperCubeDef.qDynamicScript" => "Chart Script",
            _ when propPath.StartsWith("plugins.dimensionValue.") => "Plugin Dimension",
            _ => propPath
        };
    }

    /// <summary>
    /// The pattern needs a literal dot before qLayoutExclude. A path such as
    /// props.qLayoutExclude.qHyperCubeDef.qDimensions is named Alternative Dimensions, and every
    /// other path is named Dimensions.
    /// </summary>
    public static string DimensionDisplayName(string propPath) => IsMatch(propPath, ".*\\.qLayoutExclude.*") ? "Alternative Dimensions" : "Dimensions";

    /// <summary>
    /// True for measure definitions ending in qMeasures.qDef.qDef and for dimension attribute
    /// expressions. The second pattern needs at least one character before qDimensions, because its
    /// leading unescaped dot must match something.
    /// </summary>
    public static bool CanUseMasterMeasure(string propPath) => IsMatch(propPath, ".*qMeasures.qDef.qDef") || IsMatch(propPath, ".*.qDimensions.qAttributeExpressions.qExpression");

}

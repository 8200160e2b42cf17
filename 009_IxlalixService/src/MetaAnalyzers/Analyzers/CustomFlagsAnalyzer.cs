/*
 * Applies user-defined flag rules to the meta model: each enabled rule with conditions is matched
 * against every object of its target meta type, and each object that passes gets a custom
 * AnalysisFlag. Conditions are read by reflection, with property lookups cached per type and
 * property name and falling back to AppInfoMeta when the target type lacks the property. Values
 * are compared by the property's type: bool, enum, number or, for everything else,
 * case-insensitive string. Matching flags are added to the model and to the object, with meta ids
 * linked both ways.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using NLog;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class CustomFlagsAnalyzer
{
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    // Cache PropertyInfo keyed by (Type being analyzed, property name).
    private static readonly ConcurrentDictionary<(Type type, string propertyName), PropertyInfo?> PropertyCache = new();

    /// <summary>
    /// Runs every enabled rule that has at least one condition, in list order; a null or empty rule
    /// set does nothing. The single try spans all rules, so an exception escaping one rule stops
    /// the rules after it and is recorded once as a collector error.
    /// </summary>
    public static void SetFlags(MetaModel model, CustomFlagRuleSet? ruleSet, CancellationToken ct)
    {
        if (ruleSet?.Rules == null || ruleSet.Rules.Count == 0) return;

        try
        {
            foreach (var rule in ruleSet.Rules.Where(r => r.Enabled && r.Conditions.Count > 0))
            {
                ct.ThrowIfCancellationRequested();
                ProcessRule(model, rule);
            }
        }
        catch (OperationCanceledException)
        {
            // Cancellation is rethrown so the caller stops the whole analysis instead of seeing it
            // as a collector error.
            throw;
        }
        catch (Exception ex)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(nameof(CustomFlagsAnalyzer), ex.Message, ex, nameof(SetFlags)));
        }
    }

    /// <summary>
    /// Both lookups must succeed: GetMetaType resolves the type used for reflection and
    /// GetMetaObjects supplies the instances; a null collection for a known name, such as when
    /// model.Lineage is null, is also reported as unsupported.
    /// </summary>
    private static void ProcessRule(MetaModel model, CustomFlagRule rule)
    {
        var metaType = CustomFlagPropertyDiscovery.GetMetaType(rule.TargetMetaType);
        if (metaType == null)
        {
            Logger.Warn($"CustomFlagsAnalyzer: Rule '{rule.Name}' has unknown TargetMetaType '{rule.TargetMetaType}'");
            return;
        }

        var objects = GetMetaObjects(model, rule.TargetMetaType);
        if (objects == null)
        {
            Logger.Warn($"CustomFlagsAnalyzer: Rule '{rule.Name}' targets unsupported meta type '{rule.TargetMetaType}'");
            return;
        }

        foreach (var obj in objects)
        {
            if (EvaluateConditions(obj, metaType, rule.Conditions, model.AppInfo))
            {
                CreateCustomFlag(model, obj, rule);
            }
        }
    }

    /// <summary>
    /// Names are the meta type names that CustomFlagPropertyDiscovery offers (and GetMetaType
    /// resolves). Returns null for names it does not know, which the caller reports as
    /// unsupported; single-object types are wrapped in a one-item sequence.
    /// </summary>
    private static IEnumerable<MetaBase>? GetMetaObjects(MetaModel model, string targetMetaType) => targetMetaType switch
    {
        "TableMeta" => model.Tables,
        "FieldMeta" => model.Fields,
        "VariableMeta" => model.Variables,
        "SheetMeta" => model.Sheets,
        "ScriptMeta" => [model.Script],
        "BookmarkMeta" => model.Bookmarks,
        "MasterDimensionMeta" => model.MasterDimensions,
        "MasterMeasureMeta" => model.MasterMeasures,
        "AppInfoMeta" => model.AppInfo is null ? Array.Empty<AppInfoMeta>() : [model.AppInfo],
        "LineageMeta" => model.Lineage?.LineageMetas,
        "TableFieldMeta" => model.TableFields,
        "VizObjectMeta" => model.VizObjects,
        _ => null
    };

    /// <summary>
    /// Evaluates a list of conditions using AND/OR logic.
    /// Each condition's Connector determines how it combines with the previous one; AND binds tighter than OR.
    /// E.g., [A(And), B(Or), C(And)] = A OR (B AND C)
    /// </summary>
    internal static bool EvaluateConditions(object obj, Type type, List<CustomFlagCondition> conditions, AppInfoMeta? appInfo)
    {
        if (conditions.Count == 0) return false;

        // Compute individual condition results
        var results = new List<(ConditionLogic Connector, bool Result)>();
        for (int i = 0; i < conditions.Count; i++)
        {
            var condition = conditions[i];
            var conditionResult = EvaluateCondition(obj, type, condition, appInfo);
            // The first connector is forced to And so that true && first result equals the first
            // result, whatever connector the first condition carries.
            results.Add((i == 0 ? ConditionLogic.And : condition.Connector, conditionResult));
        }

        // Evaluate left-to-right with AND/OR
        var accumulated = true;
        var orResult = false;
        var isFirst = true;

        // Trace for A=true(And), B=false(Or), C=true(And): accumulated becomes true, then the Or
        // stores orResult=true and restarts with false, then false && true stays false; the result
        // is true || false = true.
        foreach (var (connector, result) in results)
        {
            if (connector == ConditionLogic.Or)
            {
                if (isFirst)
                {
                    orResult = accumulated;
                    isFirst = false;
                }
                else
                {
                    orResult = orResult || accumulated;
                }
                accumulated = result; // start new AND group
            }
            else // And
            {
                accumulated = accumulated && result;
            }
        }

        if (isFirst)
        {
            // No OR was used, simple AND chain
            return accumulated;
        }

        // accumulated contains result of last AND-group, orResult the OR combination of the previous groups
        return orResult || accumulated;
    }

    /// <summary>
    /// Any failure, such as a getter that throws or a failed cast in CompareValue, makes the
    /// condition false rather than aborting the rule.
    /// </summary>
    private static bool EvaluateCondition(object obj, Type type, CustomFlagCondition condition, AppInfoMeta? appInfo)
    {
        try
        {
            // The cache also stores null results, so a property missing on a type is not looked up
            // again.
            var prop = PropertyCache.GetOrAdd((type, condition.PropertyName),
                key => key.type.GetProperty(key.propertyName, BindingFlags.Public | BindingFlags.Instance));
            object? ownerObj = obj;
            // Fallback: some properties (e.g. IsDrillDown, DrillDownDimensionName) are declared on
            // AppInfoMeta rather than on the concrete meta type being iterated. Retry there.
            if (prop == null && appInfo != null && type != typeof(AppInfoMeta))
            {
                prop = PropertyCache.GetOrAdd((typeof(AppInfoMeta), condition.PropertyName),
                    key => key.type.GetProperty(key.propertyName, BindingFlags.Public | BindingFlags.Instance));
                ownerObj = appInfo;
            }
            if (prop == null)
            {
                Logger.Warn($"CustomFlagsAnalyzer: Property '{condition.PropertyName}' not found on type '{type.Name}'");
                return false;
            }

            // When the fallback was used the value is read from AppInfo, so the condition tests
            // the same app-level value for every object.
            var actualValue = prop.GetValue(ownerObj);
            return CompareValue(actualValue, condition.Value, condition.Operator, prop.PropertyType);
        }
        catch (Exception ex)
        {
            Logger.Warn($"CustomFlagsAnalyzer: Error evaluating condition: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Checks run in a fixed order: the null/empty operators for any type, then the null case, then
    /// bool, enum, numeric and finally string comparison, chosen by the property's declared type
    /// with Nullable unwrapped.
    /// </summary>
    private static bool CompareValue(object? actual, string expected, ComparisonOperator op, Type propertyType)
    {
        // These two operators work on any type through ToString and ignore the expected value.
        if (op == ComparisonOperator.IsNullOrEmpty) return actual == null || string.IsNullOrEmpty(actual.ToString());
        if (op == ComparisonOperator.IsNotNullOrEmpty) return actual != null && !string.IsNullOrEmpty(actual.ToString());
        // With a null value only Equal against an empty expected string matches; every other
        // operator returns false, NotEqual included.
        if (actual == null) return op == ComparisonOperator.Equal && string.IsNullOrEmpty(expected);

        var nullableType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;

        // Bool comparison
        if (nullableType == typeof(bool))
        {
            // bool.TryParse accepts true or false in any case; an unparsable expected value fails
            // the condition, and ordering operators return false for bools.
            if (!bool.TryParse(expected, out var expectedBool)) return false;
            var actualBool = (bool)actual;
            return op switch { ComparisonOperator.Equal => actualBool == expectedBool, ComparisonOperator.NotEqual => actualBool != expectedBool, _ => false };
        }

        // Enum comparison
        if (nullableType.IsEnum)
        {
            // The enum name match ignores case and a numeric string is accepted too; ordering
            // operators compare the underlying enum values.
            if (!Enum.TryParse(nullableType, expected, true, out var enumVal)) return false;
            var cmp = ((IComparable)actual).CompareTo(enumVal);
            return EvaluatePredicate(cmp, op);
        }

        // Numeric comparison. Use invariant culture and TryParse to avoid exceptions on
        // culture-specific decimals (e.g. "1,5" in de-DE) and silently-failing conditions.
        if (IsNumeric(nullableType))
        {
            // With invariant culture the decimal separator is '.', so with an int value of 3,
            // expected "2.5" and GreaterThan, 3.0 compares above 2.5 and the condition is true.
            if (!double.TryParse(expected, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out var expectedNum))
                return false;

            var actualNum = Convert.ToDouble(actual, System.Globalization.CultureInfo.InvariantCulture);
            var cmp = actualNum.CompareTo(expectedNum);
            // Text operators have no meaning for numbers and return false; the IsNullOrEmpty
            // variants were handled earlier.
            return op switch
            {
                ComparisonOperator.Contains => false,
                ComparisonOperator.StartsWith => false,
                ComparisonOperator.EndsWith => false,
                ComparisonOperator.NotContains => false,
                ComparisonOperator.NotStartsWith => false,
                ComparisonOperator.NotEndsWith => false,
                _ => EvaluatePredicate(cmp, op)
            };
        }

        // String comparison (also handles arrays via Join)
        var actualStr = nullableType == typeof(string[])
            ? string.Join("|", (string[])actual)
            : actual.ToString()!;

        // All comparisons are ordinal and case-insensitive, so ordering goes by character code:
        // "10" is less than "9".
        return op switch
        {
            ComparisonOperator.Equal => string.Equals(actualStr, expected, StringComparison.OrdinalIgnoreCase),
            ComparisonOperator.NotEqual => !string.Equals(actualStr, expected, StringComparison.OrdinalIgnoreCase),
            ComparisonOperator.Contains => actualStr.Contains(expected, StringComparison.OrdinalIgnoreCase),
            ComparisonOperator.StartsWith => actualStr.StartsWith(expected, StringComparison.OrdinalIgnoreCase),
            ComparisonOperator.EndsWith => actualStr.EndsWith(expected, StringComparison.OrdinalIgnoreCase),
            ComparisonOperator.NotContains => !actualStr.Contains(expected, StringComparison.OrdinalIgnoreCase),
            ComparisonOperator.NotStartsWith => !actualStr.StartsWith(expected, StringComparison.OrdinalIgnoreCase),
            ComparisonOperator.NotEndsWith => !actualStr.EndsWith(expected, StringComparison.OrdinalIgnoreCase),
            ComparisonOperator.LessThan => string.Compare(actualStr, expected, StringComparison.OrdinalIgnoreCase) < 0,
            ComparisonOperator.GreaterThan => string.Compare(actualStr, expected, StringComparison.OrdinalIgnoreCase) > 0,
            ComparisonOperator.LessThanOrEqual => string.Compare(actualStr, expected, StringComparison.OrdinalIgnoreCase) <= 0,
            ComparisonOperator.GreaterThanOrEqual => string.Compare(actualStr, expected, StringComparison.OrdinalIgnoreCase) >= 0,
            _ => false
        };
    }

    /// <summary>
    /// Turns a CompareTo sign into the operator's outcome; string-only operators give false.
    /// </summary>
    private static bool EvaluatePredicate(int comparison, ComparisonOperator op) => op switch
    {
        ComparisonOperator.Equal => comparison == 0,
        ComparisonOperator.NotEqual => comparison != 0,
        ComparisonOperator.LessThan => comparison < 0,
        ComparisonOperator.GreaterThan => comparison > 0,
        ComparisonOperator.LessThanOrEqual => comparison <= 0,
        ComparisonOperator.GreaterThanOrEqual => comparison >= 0,
        _ => false
    };

    /// <summary>
    /// Only these seven types count as numeric; nullable forms are unwrapped by the caller.
    /// </summary>
    private static bool IsNumeric(Type t) => t == typeof(int) || t == typeof(long) || t == typeof(double) ||
                                             t == typeof(float) || t == typeof(decimal) || t == typeof(short) || t == typeof(byte);

    private static void CreateCustomFlag(MetaModel model, object obj, CustomFlagRule rule)
    {
        var baseObj = (MetaBase)obj;

        // Resolve detail strings from DetailPropertyNames.
        // Each detail name is resolved once and reused for both the @N-replacement
        // and the flag's DetailStrings.
        var detailStrings = new List<string>();
        if (rule.DetailPropertyNames?.Count > 0)
        {
            // Details look up properties on the runtime type of the object, with the same
            // AppInfoMeta fallback as conditions.
            var baseType = obj.GetType();
            foreach (var propName in rule.DetailPropertyNames)
            {
                var prop = PropertyCache.GetOrAdd((baseType, propName),
                    key => key.type.GetProperty(key.propertyName, BindingFlags.Public | BindingFlags.Instance));
                object? ownerObj = obj;
                if (prop == null && model.AppInfo != null && baseType != typeof(AppInfoMeta))
                {
                    prop = PropertyCache.GetOrAdd((typeof(AppInfoMeta), propName),
                        key => key.type.GetProperty(key.propertyName, BindingFlags.Public | BindingFlags.Instance));
                    ownerObj = model.AppInfo;
                }
                var val = prop?.GetValue(ownerObj);
                // A missing property or a null value yields an empty string, so each entry stays
                // at the index of its detail name.
                detailStrings.Add(val?.ToString() ?? string.Empty);
            }
        }

        var description = rule.Description;

        // Replace @1, @2, ... placeholders
        if (detailStrings.Count > 0)
        {
            try
            {
                // @N is one-based: with details ["Sales","Orders"], "Field @1 in @2" becomes
                // "Field Sales in Orders"; @0 or @3 stay as written.
                description = Regex.Replace(description, @"@(\d+)", match =>
                {
                    var index = int.Parse(match.Groups[1].Value) - 1;
                    return index >= 0 && index < detailStrings.Count ? detailStrings[index] : match.Value;
                });
            }
            catch (FormatException ex)
            {
                // If replacement fails, description keeps the unreplaced rule text.
                Logger.Warn($"CustomFlagsAnalyzer: Rule '{rule.Name}' has an invalid detail placeholder in its description: {ex.Message}");
            }
        }

        var flag = new AnalysisFlag
        {
            Flag = AnalysisFlagType.Custom,
            CustomFlagRuleId = rule.Id,
            CustomLabel = rule.Name,
            CustomDescription = description,
            CustomCategory = rule.Category,
            CustomLevel = rule.Level,
            RefObject = baseObj,
            Description = description,
            DetailStrings = detailStrings
        };

        model.AnalysisFlags.Add(flag);

        baseObj.Flags.Add(flag);

        // Meta ids are linked both ways so the flag can be reached from its object and the object
        // from the flag.
        baseObj.MetaId.ChildMetaIds.Add(flag.MetaId);
        flag.MetaId.ParentMetaIds.Add(baseObj.MetaId);
    }
}

/*
 * One condition: compares the property named PropertyName with Value using Operator, together with
 * a ConditionLogic Connector.
 */
namespace Ixlalix.Shared.Configuration;

public class CustomFlagCondition
{
    public ConditionLogic Connector { get; set; }
    public ComparisonOperator Operator { get; set; }
    public string PropertyName { get; set; } = "";
    public string Value { get; set; } = "";
}

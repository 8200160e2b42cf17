/*
 * Four identifier kinds, valued 0 to 3: function, field, measure and variable.
 */
namespace Ixlalix.Shared.Model.Meta;

public enum StringIdentiferType
{
    FUNCTION,
    FIELD,
    MEASURE,
    VARIABLE
}

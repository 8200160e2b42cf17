/*
 * Holds string constants that name view groups; there is currently one.
 */
namespace Ixlalix.Shared.Enums;

public class ViewGroupName
{
    public const string FlagDetail = "FlagDetail";
}

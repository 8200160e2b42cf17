/*
 * Holds the processmode argument name as a compile-time constant.
 */
namespace Ixlalix.Shared.Configuration
{
    public struct Arguments
    {
        public const string ProcessMode = "processmode";
    }
}

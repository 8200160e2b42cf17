/*
 * Single-member enum; API is 0, which is also the default of an unset field.
 */
namespace Ixlalix.Shared.Helpers
{
    public enum NonceCaller
    {
        API
    }
}

/*
 * Exception for a missing resource whose message is built from the label and id, so ("Connection",
 * "abc") gives "Connection id 'abc' not found."
 */
namespace Ixlalix.Cli.Infrastructure;

public sealed class ApiNotFoundException : Exception
{
    public string ResourceLabel { get; }

    public string ResourceId { get; }

    public ApiNotFoundException(string resourceLabel, string resourceId)
        : base(resourceLabel + " id '" + resourceId + "' not found.")
    {
        ResourceLabel = resourceLabel;
        ResourceId = resourceId;
    }
}

/*
 * Records one machine activated against a license. Id, name, fingerprint and creation time must be
 * set on construction, while the last validation time may stay null.
 */
#nullable enable

namespace Ixlalix.License.Shared.Model.License;

public class ActivatedMachine
{
    public required string Id
    {
        get;
        set;
    }

    public required string Name
    {
        get;
        set;
    }

    public required string Fingerprint
    {
        get;
        set;
    }

    public required DateTime Created
    {
        get;
        set;
    }

    public DateTime? LastValidation
    {
        get;
        set;
    }
}

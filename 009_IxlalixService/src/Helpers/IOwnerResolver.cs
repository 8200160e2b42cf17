using Qlik.Engine;

namespace Ixlalix.Service.Helpers;

/// <summary>
/// Gets a string with correct owner identified of a Qlik object (NxMeta)
/// </summary>
public interface IOwnerResolver
{
    /// <summary>
    /// Gets App Owner based on UserDirectory and UserId
    /// </summary>
    string ResolveOwner(NxMeta nxMeta);
}

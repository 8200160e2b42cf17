using Ixlalix.Service.Data;

namespace Ixlalix.Service.Services;

/// <summary>
/// Maintains state related to a specific http request
/// </summary>
public interface IRequestStateService
{
    /// <summary>
    /// State object for the current request only.
    /// </summary>
    RequestState RequestState { get; }




}

using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.User;

namespace Ixlalix.UI.Service;

/// <summary>
/// Holds the current circuit's ApplicationState; names its user for the audit log.
/// </summary>
public class ApplicationStateService : IApplicationStateService, IQSDANameProvider
{
    public ApplicationState ApplicationState { get; set; }

    public string GetIXLALIXName() => ApplicationState?.User?.Name ?? string.Empty;
}

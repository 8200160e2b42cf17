using System.Collections.Generic;
using System.Threading.Tasks;
using Ixlalix.Shared.Model.AppGroups;

namespace Ixlalix.Service.Services;

/// <summary>
/// Stores and manages named groups of apps.
/// </summary>
public interface IAppGroupService
{
    IEnumerable<AppGroup> GetAppGroups();
    /// <summary>
    /// Returns null when no group has this id.
    /// </summary>
    AppGroup? GetAppGroup(string id);
    bool HasAppGroup(string id);
    /// <summary>
    /// excludeId lets an update ignore the group's own current name.
    /// </summary>
    bool NameExists(string name, string? excludeId = null);
    AppGroup CreateAppGroup(AppGroup group);
    AppGroup UpdateAppGroup(string id, AppGroup group);
    bool DeleteAppGroup(string id);

    /// <summary>
    /// Creates a metamodel from a list of apps and executes the requested analysis.
    /// </summary>
    Task<AggregateResult> RunAppGroupAsync(string id, bool forceRefresh = false);
}

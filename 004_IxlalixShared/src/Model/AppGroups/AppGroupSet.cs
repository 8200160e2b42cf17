/*
 * Wraps the app groups in one object, which is the root shape of the groups JSON file.
 */
using System.Collections.Generic;
using System.Security.Principal;
using Ixlalix.ServerAnalyser.ServerDirectories.Apps;
using Ixlalix.ServerAnalyser.ServerDirectories.Users;

namespace Ixlalix.Shared.Model.AppGroups;

// Aggregator of App Groups
public class AppGroupSet
{
    public List<AppGroup> AppGroups { get; set; } = [];
}

/*
 * Describes a named group that selects apps by app id, stream id or owning user id, carries audit
 * fields, and resolves that selection against a server's app set.
 */
using Ixlalix.ServerAnalyser.ServerDirectories.Apps;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlalix.Shared.Model.AppGroups;

// A Pairing of Apps to Users and Streams
public class AppGroup()
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
    public string Name { get; set; } = "";
    public string Description { get; set; } = "";
    public string[] Apps { get; set; } = [];
    public string[] Streams { get; set; } = [];
    public string[] Users { get; set; } = [];
    public int Increment { get; set; } = 0;
    public string CreatedBy { get; set; } = Environment.UserName;
    public DateTime CreatedDateTime { get; set; } = DateTime.Now;
    public string ModifiedBy { get; set; } = Environment.UserName;
    public DateTime ModifiedDateTime { get; set; } = DateTime.Now;

    public IEnumerable<App> GetApps(Ixlalix.ServerAnalyser.AppServerDetails appServerDetails)
    {
        // An app is included when any one of its AppId, StreamId or UserId is listed, compared
        // case-insensitively. For example, with Apps empty and Streams ["s1"], the result is every
        // app in stream s1. The query is deferred, so it reads the lists when enumerated.
        var apps = appServerDetails.GetAppSet().Where(x => Apps.Contains(x.AppId, StringComparer.OrdinalIgnoreCase) == true || Streams.Contains(x.StreamId, StringComparer.OrdinalIgnoreCase) == true || Users.Contains(x.UserId, StringComparer.OrdinalIgnoreCase) == true);
        return apps;
    }
}

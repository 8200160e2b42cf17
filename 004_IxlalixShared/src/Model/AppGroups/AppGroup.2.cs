using System;
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.AppGroups
{
  /// <summary>
  /// AppGroup is a named, user-created collection of IXLALIX apps that the
  /// server manages as a single unit. Membership is independent of QIX
  /// space, so apps from different spaces can share a group and apps in
  /// the same space can be split across groups.
  /// </summary>
  public class AppGroup
  {
    /// <summary>Server-assigned GUID (no braces).</summary>
    public string Id { get; set; } = System.Guid.NewGuid().ToString();

    /// <summary>User-visible name. Required.</summary>
    public string Name { get; set; } = "";

    /// <summary>Optional description shown in the UI.</summary>
    public string Description { get; set; } = "";

    /// <summary>Apps that belong to the group.</summary>
    public List<AppGroupMember> Members { get; set; } = new List<AppGroupMember>();

    /// <summary>Username recorded when the group was created.</summary>
    public string CreatedBy { get; set; } = "";

    /// <summary>
    /// Neither timestamp is set here, so both stay DateTime.MinValue until the code that creates or
    /// saves the group fills them.
    /// </summary>
    public DateTime CreatedDateTime { get; set; }
    public DateTime ModifiedDateTime { get; set; }

    /// <summary>
    /// Most recent successful aggregate computation. Used together with
    /// each member's IXLALIX ModifiedDateTime to decide whether the cached
    /// aggregate is still valid.
    /// </summary>
    public DateTime LastRunDateTime { get; set; }
  }

  /// <summary>
  /// One member of an AppGroup. Identity is (CollectionServer, AppId) --
  /// the two halves of a IXLALIX StoredCollector composite key. SpaceOrStream
  /// is captured at add-time so views can show the user "where this app
  /// lives" without re-resolving every time.
  /// </summary>
  public class AppGroupMember
  {
    /// <summary>
    /// Together with CollectionServer this forms the member's identity. Two members are duplicates
    /// only when both values match.
    /// </summary>
    public string AppId { get; set; } = "";

    /// <summary>Snapshot of the app's name at add-time (empty if unknown).</summary>
    public string AppName { get; set; } = "";

    /// <summary>
    /// An empty value here still produces a key, so a member with only an AppId can collide with
    /// another member that has the same AppId and no server.
    /// </summary>
    public string CollectionServer { get; set; } = "";

    /// <summary>Snapshot of the app's SpaceOrStream at add-time.</summary>
    public string SpaceOrStream { get; set; } = "";

    /// <summary>
    /// "WebConnector", "ExtensionConnector", or empty if unknown.
    /// </summary>
    public string ServerConnectionType { get; set; } = "";

    /// <summary>
    /// Optional user override. When set, analysis uses this collector
    /// instead of the most-recently-collected one for the app.
    /// </summary>
    public string PinnedCollectorId { get; set; } = "";
  }

  /// <summary>
  /// Persisted set of AppGroups. Wrapped in an object rather than serialised
  /// as a bare list so we can extend it later (e.g. add a schema version)
  /// without breaking already-written files.
  /// </summary>
  public class AppGroupSet
  {
    /// <summary>
    /// New groups are added to this list. A missing list in older JSON falls back to an empty list.
    /// </summary>
    public List<AppGroup> AppGroups { get; set; } = new List<AppGroup>();
  }
}

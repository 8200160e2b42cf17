using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlalix.Shared.Model.AppGroups
{
  /// <summary>
  /// The result of aggregating metamodel data across the members of an
  /// AppGroup.
  /// </summary>
  public class AggregateResult
  {
    /// <summary>
    /// String members default to empty rather than null, so consumers can join or compare them
    /// without null checks.
    /// </summary>
    public string AppGroupId { get; set; } = "";
    public string AppGroupName { get; set; } = "";
    public DateTime ComputedDateTime { get; set; }

    /// <summary>
    /// One entry per member app, including annotations about resolved
    /// collectors, collector versions, and analysis versions.
    /// </summary>
    public List<AggregateMemberInfo> Members { get; set; } = new List<AggregateMemberInfo>();

    /// <summary>
    /// Aggregated view of fields across all member apps.
    /// </summary>
    public List<AggregateFieldResult> Fields { get; set; } = new List<AggregateFieldResult>();

    /// <summary>
    /// Aggregated view of tables across all member apps.
    /// </summary>
    public List<AggregateTableResult> Tables { get; set; } = new List<AggregateTableResult>();

    /// <summary>
    /// Synthesised sizing information: per-app extracted bytes, aggregate
    /// deduplicated bytes, unused-field bytes.
    /// </summary>
    public AggregateSizeResult Size { get; set; } = new AggregateSizeResult();

    /// <summary>
    /// Non-fatal warnings produced during aggregation (skipped apps,
    /// mismatched collector versions, etc.).
    /// </summary>
    public List<AggregateWarning> Warnings { get; set; } = new List<AggregateWarning>();
  }

  /// <summary>
  /// Per-app outcome of resolving an AppGroup member to a collector.
  /// </summary>
  public class AggregateMemberInfo
  {
    public string AppId { get; set; } = "";
    public string AppName { get; set; } = "";
    public string CollectionServer { get; set; } = "";
    public string SpaceOrStream { get; set; } = "";

    /// <summary>
    /// Composite "AppId|CollectionServer" key used for joining member data.
    /// Lower-cased to avoid case mismatches when entries come from different
    /// sources.
    /// </summary>
    public string MemberKey => ($"{AppId}|{CollectionServer}").ToLowerInvariant();

    /// <summary>
    /// Display-friendly name for the member in collection-specific symbol
    /// lists.
    /// </summary>
    public string DisplayName => AppMemberDisplay.Compose(AppName, SpaceOrStream, CollectionServer);

    /// <summary>
    /// When this is false, ResolvedCollectorId, CollectorVersion and AnalysisVersion may hold only
    /// their empty defaults.
    /// </summary>
    public bool Resolved { get; set; }
    public string ResolvedCollectorId { get; set; } = "";
    public DateTime CollectionCompletedDateTime { get; set; }

    /// <summary>e.g. "1.2.45.0"</summary>
    public string CollectorVersion { get; set; } = "";

    /// <summary>e.g. "1.2.45.0"</summary>
    public string AnalysisVersion { get; set; } = "";

    /// <summary>
    /// Short fixed-enum reason set by resolution (see AppGroup host
    /// endpoints for the canonical set). Empty when Resolved == true.
    /// </summary>
    public string ResolutionMessage { get; set; } = "";
  }

  /// <summary>
  /// One field name merged across all member apps. AppUsage holds one entry per member app.
  /// </summary>
  public class AggregateFieldResult
  {
    public string Name { get; set; } = "";
    public List<AggregateFieldAppUsage> AppUsage { get; set; } = new List<AggregateFieldAppUsage>();

    /// <summary>Number of member apps that contain this field.</summary>
    public int AppsContainingCount { get; set; }

    /// <summary>Number of member apps that actually use this field in load.</summary>
    public int AppsUsingCount { get; set; }

    /// <summary>
    /// The "Anywhere" flags are true when at least one member app sets the matching per-app flag.
    /// </summary>
    public bool IsDroppable { get; set; }
    public bool AlwaysInUseAnywhere { get; set; }
    public bool IsKeyAnywhere { get; set; }
    public bool IsSystemAnywhere { get; set; }

    /// <summary>
    /// Best-effort signal that two member apps may have declared a field
    /// with the same name but possibly different meaning. QIX does not
    /// expose enough identity to prove this is the same field.
    /// </summary>
    public bool HasIdentityCollisionRisk { get; set; }

    /// <summary>
    /// Largest per-app ByteSize seen for this field.
    /// </summary>
    public long MaxSymbolByteSize { get; set; }

    /// <summary>Max cardinal across all member apps.</summary>
    public long MaxCardinal { get; set; }

    /// <summary>Symbol bytes multiplied by AppsContainingCount.</summary>
    public long AggregateTotalBytes { get; set; }

    /// <summary>
    /// Long is used so that sums of bytes across many apps do not overflow int.
    /// </summary>
    public long EstimatedSharedModelSavings { get; set; }
  }

  /// <summary>
  /// How a single member app holds one aggregated field. When Contains is false, the remaining
  /// values are defaults.
  /// </summary>
  public class AggregateFieldAppUsage
  {
    public string AppId { get; set; } = "";
    public string AppName { get; set; } = "";
    public string CollectionServer { get; set; } = "";
    public string SpaceOrStream { get; set; } = "";

    public bool Contains { get; set; }
    public bool IsUsed { get; set; }
    public bool AlwaysInUse { get; set; }
    public bool IsKey { get; set; }
    public bool IsSystem { get; set; }

    /// <summary>Bytes the symbol itself declares (column-store data).</summary>
    public long ByteSize { get; set; }

    /// <summary>
    /// Unlike ByteSize, this is the per-app total footprint recorded for the field.
    /// </summary>
    public long TotalBytes { get; set; }
    public long Cardinal { get; set; }
    public List<string> SrcTables { get; set; } = new List<string>();
  }

  /// <summary>
  /// One table name merged across member apps. MaxNoOfRows is the largest per-app NoOfRows.
  /// </summary>
  public class AggregateTableResult
  {
    public string Name { get; set; } = "";
    public List<AggregateTableAppInfo> AppInfo { get; set; } = new List<AggregateTableAppInfo>();
    public int AppsContainingCount { get; set; }
    public long MaxNoOfRows { get; set; }
    public long AggregateTotalBytes { get; set; }
  }

  /// <summary>
  /// When Contains is false, the app lacks the table and its row, byte and field counts stay at
  /// zero.
  /// </summary>
  public class AggregateTableAppInfo
  {
    public string AppId { get; set; } = "";
    public string AppName { get; set; } = "";
    public string CollectionServer { get; set; } = "";
    public string SpaceOrStream { get; set; } = "";
    public bool Contains { get; set; }
    public long NoOfRows { get; set; }
    public long TotalBytes { get; set; }
    public int NoOfFields { get; set; }
  }

  /// <summary>
  /// Comparing SumOfPerAppBytes with AggregateDeduplicatedBytes shows the saving from sharing. For
  /// example, two apps each holding a 100-byte symbol give 200 versus 100.
  /// </summary>
  public class AggregateSizeResult
  {
    public List<AggregateSizeAppInfo> PerApp { get; set; } = new List<AggregateSizeAppInfo>();

    /// <summary>Sum of unique symbol byte sizes across the AppGroup.</summary>
    public long AggregateDeduplicatedBytes { get; set; }

    /// <summary>Bytes that current per-app metamodel sweep can identify as unused.</summary>
    public long AggregateUnusedDroppableBytes { get; set; }

    /// <summary>Sum of per-app extracted bytes (for the comparison framing).</summary>
    public long SumOfPerAppBytes { get; set; }
  }

  /// <summary>
  /// Byte and field counts for one member app. UnusedFieldBytes covers only the fields counted in
  /// UnusedFieldCount.
  /// </summary>
  public class AggregateSizeAppInfo
  {
    public string AppId { get; set; } = "";
    public string AppName { get; set; } = "";
    public string CollectionServer { get; set; } = "";
    public string SpaceOrStream { get; set; } = "";

    public long StaticByteSize { get; set; }
    public long FieldSymbolBytes { get; set; }
    public long TableIndexBytes { get; set; }
    public int FieldCount { get; set; }
    public int UnusedFieldCount { get; set; }
    public long UnusedFieldBytes { get; set; }
  }

  /// <summary>
  /// AppId links the warning to a member app. It may be empty for warnings about the whole group.
  /// </summary>
  public class AggregateWarning
  {
    public AggregateWarningType Type { get; set; }
    public string AppId { get; set; } = "";
    public string Message { get; set; } = "";
  }

  /// <summary>
  /// Display helpers for member app labels used in collection-specific
  /// symbol lists.
  /// </summary>
  public static class AppMemberDisplay
  {
    /// <summary>
    /// Member labels are split on this separator. A part that itself contains " | " makes the label
    /// ambiguous.
    /// </summary>
    private const string Separator = " | ";

    /// <summary>
    /// Combine app name, space-or-stream name, and collection server into
    /// a single human-friendly string. Empty parts are dropped so the
    /// resulting label does not have stray separators.
    /// </summary>
    public static string Compose(string appName, string spaceOrStream, string collectionServer)
    {
      // The order is fixed as name, then location, then server. For example, ("Sales", "", "srv1")
      // gives "Sales | srv1".
      var parts = new[] { appName, spaceOrStream, collectionServer };
      // Null, empty and whitespace-only parts are all skipped. If every part is blank the result
      // is an empty string.
      return string.Join(Separator, parts.Where(p => !string.IsNullOrWhiteSpace(p)));
    }
  }
}

/*
 * Converts app-group data between storage models, request DTOs and view models. ToView and ToModel
 * map a group and its members in each direction. The three AggregateResult extensions split one
 * aggregate result into field rows, table rows and a summary. Every mapper here turns a null
 * top-level collection into an empty one, so absent data becomes an empty list. Member labels in
 * the joined app lists are built by AppMemberDisplay.Compose from app name, space or stream, and
 * collection server.
 */
using Ixlalix.Shared.Model.AppGroups;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapAppGroupExt
{
    /// <summary>
    /// Copies the group metadata unchanged and maps each stored member into a member view model. A
    /// group whose Members is null gets an empty Members list. The six member properties are copied
    /// as they are, with no null substitution, so null strings on the model stay null in the view.
    /// </summary>
    public static AppGroupViewModel ToView(this AppGroup group)
        => new AppGroupViewModel
        {
            Id = group.Id,
            Name = group.Name,
            Description = group.Description,
            CreatedDateTime = group.CreatedDateTime,
            ModifiedDateTime = group.ModifiedDateTime,
            LastRunDateTime = group.LastRunDateTime,
            CreatedBy = group.CreatedBy,
            Members = (group.Members ?? new System.Collections.Generic.List<AppGroupMember>())
                .Select(m => new AppGroupMemberViewModel
                {
                    AppId = m.AppId,
                    AppName = m.AppName,
                    CollectionServer = m.CollectionServer,
                    SpaceOrStream = m.SpaceOrStream,
                    ServerConnectionType = m.ServerConnectionType,
                    PinnedCollectorId = m.PinnedCollectorId
                })
                .ToList()
        };

    /// <summary>
    /// Builds a new AppGroup from a request DTO. Only Name, Description and Members are set; Id,
    /// the timestamps and CreatedBy keep whatever the AppGroup type starts them with, and the
    /// caller must fill them if they are needed. Name is trimmed, so "  Sales " becomes "Sales".
    /// Every nullable string becomes an empty string, and a null member list becomes an empty one.
    /// </summary>
    public static AppGroup ToModel(this Ixlalix.Shared.Dto.Requests.AppGroupRequestDto dto)
        => new AppGroup
        {
            Name = (dto.Name ?? string.Empty).Trim(),
            Description = dto.Description ?? string.Empty,
            Members = (dto.Members ?? new System.Collections.Generic.List<Ixlalix.Shared.Dto.Requests.AppGroupMemberDto>())
                .Select(m => new AppGroupMember
                {
                    AppId = m.AppId ?? string.Empty,
                    AppName = m.AppName ?? string.Empty,
                    CollectionServer = m.CollectionServer ?? string.Empty,
                    SpaceOrStream = m.SpaceOrStream ?? string.Empty,
                    ServerConnectionType = m.ServerConnectionType ?? string.Empty,
                    PinnedCollectorId = m.PinnedCollectorId ?? string.Empty
                })
                .ToList()
        };

    /// <summary>
    /// Produces one row per aggregate field. The result is a lazy Select over the list, so no row
    /// is built until it is enumerated, and the mapping runs again on each enumeration.
    /// ContainedInApps lists members whose usage entry has Contains set, and UsedInApps lists only
    /// those that also have IsUsed, so UsedInApps is always a subset of ContainedInApps. Example:
    /// with entries A (contains and uses), B (contains only) and C (neither), ContainedInApps holds
    /// A's and B's labels joined by ", ", and UsedInApps holds A's label alone. SrcTables is joined
    /// the same way, and null becomes an empty string.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<AggregateFieldViewModel> ToFieldViewModels(this Ixlalix.Shared.Model.AppGroups.AggregateResult result)
        => (result.Fields ?? new System.Collections.Generic.List<Ixlalix.Shared.Model.AppGroups.AggregateFieldResult>())
            .Select(f => new AggregateFieldViewModel
            {
                Name = f.Name,
                AppsContainingCount = f.AppsContainingCount,
                AppsUsingCount = f.AppsUsingCount,
                IsDroppable = f.IsDroppable,
                AlwaysInUseAnywhere = f.AlwaysInUseAnywhere,
                IsKeyAnywhere = f.IsKeyAnywhere,
                IsSystemAnywhere = f.IsSystemAnywhere,
                HasIdentityCollisionRisk = f.HasIdentityCollisionRisk,
                MaxSymbolByteSize = f.MaxSymbolByteSize,
                MaxCardinal = f.MaxCardinal,
                AggregateTotalBytes = f.AggregateTotalBytes,
                EstimatedSharedModelSavings = f.EstimatedSharedModelSavings,
                // Apps (members) that have the field in their schema:
                ContainedInApps = string.Join(
                    ", ",
                    f.AppUsage.Where(u => u.Contains).Select(u => Ixlalix.Shared.Model.AppGroups.AppMemberDisplay.Compose(u.AppName, u.SpaceOrStream, u.CollectionServer))),
                // Apps (members) that actually use the field in their data model (subset of the above):
                UsedInApps = string.Join(
                    ", ",
                    f.AppUsage.Where(u => u.Contains && u.IsUsed).Select(u => Ixlalix.Shared.Model.AppGroups.AppMemberDisplay.Compose(u.AppName, u.SpaceOrStream, u.CollectionServer))),
                AppUsage = f.AppUsage.Select(u => new AggregateFieldAppUsageViewModel
                {
                    AppId = u.AppId,
                    AppName = u.AppName,
                    CollectionServer = u.CollectionServer,
                    SpaceOrStream = u.SpaceOrStream,
                    Contains = u.Contains,
                    IsUsed = u.IsUsed,
                    AlwaysInUse = u.AlwaysInUse,
                    IsKey = u.IsKey,
                    ByteSize = u.ByteSize,
                    TotalBytes = u.TotalBytes,
                    Cardinal = u.Cardinal,
                    SrcTables = string.Join(", ", u.SrcTables ?? new System.Collections.Generic.List<string>())
                }).ToList()
            });

    /// <summary>
    /// Produces one row per aggregate table and is lazy in the same way as ToFieldViewModels.
    /// ContainedInApps joins the labels of members that have Contains set. AppInfo keeps every
    /// per-member entry, including entries where the table is absent, so the detail list can be
    /// longer than the joined text.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<AggregateTableViewModel> ToTableViewModels(this Ixlalix.Shared.Model.AppGroups.AggregateResult result)
        => (result.Tables ?? new System.Collections.Generic.List<Ixlalix.Shared.Model.AppGroups.AggregateTableResult>())
            .Select(t => new AggregateTableViewModel
            {
                Name = t.Name,
                AppsContainingCount = t.AppsContainingCount,
                MaxNoOfRows = t.MaxNoOfRows,
                AggregateTotalBytes = t.AggregateTotalBytes,
                // Only apps/members that actually contain the table:
                ContainedInApps = string.Join(
                    ", ",
                    t.AppInfo.Where(a => a.Contains).Select(a => Ixlalix.Shared.Model.AppGroups.AppMemberDisplay.Compose(a.AppName, a.SpaceOrStream, a.CollectionServer))),
                AppInfo = t.AppInfo.Select(a => new AggregateTableAppInfoViewModel
                {
                    AppId = a.AppId,
                    AppName = a.AppName,
                    CollectionServer = a.CollectionServer,
                    SpaceOrStream = a.SpaceOrStream,
                    Contains = a.Contains,
                    NoOfRows = a.NoOfRows,
                    TotalBytes = a.TotalBytes,
                    NoOfFields = a.NoOfFields
                }).ToList()
            });

    /// <summary>
    /// Builds the header figures for one aggregate result. The counts come from the lists
    /// themselves, not from stored totals. A null Members, Tables or Size makes the related counts
    /// and byte totals 0 and the related lists empty.
    /// </summary>
    public static AggregateSummaryViewModel ToSummaryViewModel(this Ixlalix.Shared.Model.AppGroups.AggregateResult result)
    {
        // Fields is read several times below, so it is null-checked once into this local.
        var fields = result.Fields ?? new System.Collections.Generic.List<Ixlalix.Shared.Model.AppGroups.AggregateFieldResult>();
        // FieldsUsedSomewhereCount counts fields whose AppsUsingCount is above 0, whatever their
        // IsDroppable value; fields with AppsUsingCount 0, 2 and 5 give 2. Warning types are sent
        // as their ToString text. PerApp, Members and Warnings are turned into lists with ToList,
        // so the summary does not change if the source lists change later.
        return new AggregateSummaryViewModel
        {
            AppGroupId = result.AppGroupId,
            AppGroupName = result.AppGroupName,
            ComputedDateTime = result.ComputedDateTime,
            MemberCount = result.Members?.Count ?? 0,
            ResolvedMemberCount = result.Members?.Count(m => m.Resolved) ?? 0,
            DistinctFieldCount = fields.Count,
            DroppableFieldCount = fields.Count(f => f.IsDroppable),
            FieldsUsedSomewhereCount = fields.Count(f => f.AppsUsingCount > 0),
            DistinctTableCount = result.Tables?.Count ?? 0,
            AggregateDeduplicatedBytes = result.Size?.AggregateDeduplicatedBytes ?? 0,
            AggregateUnusedDroppableBytes = result.Size?.AggregateUnusedDroppableBytes ?? 0,
            SumOfPerAppBytes = result.Size?.SumOfPerAppBytes ?? 0,
            PerApp = (result.Size?.PerApp ?? new System.Collections.Generic.List<Ixlalix.Shared.Model.AppGroups.AggregateSizeAppInfo>())
                .Select(p => new AggregateSizeAppInfoViewModel
                {
                    AppId = p.AppId,
                    AppName = p.AppName,
                    CollectionServer = p.CollectionServer,
                    SpaceOrStream = p.SpaceOrStream,
                    StaticByteSize = p.StaticByteSize,
                    FieldSymbolBytes = p.FieldSymbolBytes,
                    TableIndexBytes = p.TableIndexBytes,
                    FieldCount = p.FieldCount,
                    UnusedFieldCount = p.UnusedFieldCount,
                    UnusedFieldBytes = p.UnusedFieldBytes
                })
                .ToList(),
            Members = (result.Members ?? new System.Collections.Generic.List<Ixlalix.Shared.Model.AppGroups.AggregateMemberInfo>())
                .Select(m => new AggregateMemberViewModel
                {
                    AppId = m.AppId,
                    AppName = m.AppName,
                    CollectionServer = m.CollectionServer,
                    SpaceOrStream = m.SpaceOrStream,
                    ResolvedCollectorId = m.ResolvedCollectorId,
                    CollectionCompletedDateTime = m.CollectionCompletedDateTime,
                    CollectorVersion = m.CollectorVersion,
                    AnalysisVersion = m.AnalysisVersion,
                    Resolved = m.Resolved,
                    ResolutionMessage = m.ResolutionMessage
                }).ToList(),
            Warnings = (result.Warnings ?? new System.Collections.Generic.List<Ixlalix.Shared.Model.AppGroups.AggregateWarning>())
                .Select(w => new AggregateWarningViewModel
                {
                    Type = w.Type.ToString(),
                    AppId = w.AppId,
                    Message = w.Message
                }).ToList()
        };
    }
}

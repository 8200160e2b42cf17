/*
 * Merges per-app metadata models for an app group into one aggregate report. Analyze records every
 * member and turns each unresolved member into a missing-analysis warning. If no member resolved,
 * it returns at that point; otherwise it runs the field, table and size passes in that order.
 * ComputeSize must run after ComputeFields because it sums MaxSymbolByteSize and
 * EstimatedSharedModelSavings from result.Fields. Fields and tables are grouped by
 * case-insensitive name and then expanded into one row per resolved member, so each aggregate row
 * covers every resolved app, with Contains false where the app lacks that name.
 */
using Ixlalix.Shared.Model.AppGroups;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class AggregateAnalyzer
{
    /// <summary>
    /// A null group gives empty id and name strings. Members lists resolved members first, then
    /// unresolved ones, so its count is resolved.Count plus unresolved.Count.
    /// </summary>
    public static AggregateResult Analyze(
        AppGroup group,
        IReadOnlyList<(AggregateMemberInfo Member, MetaModel Meta)> resolved,
        IReadOnlyList<AggregateMemberInfo> unresolved)
    {
        // Null lists are swapped for empty arrays so the Count checks and enumerations below do
        // not throw.
        resolved ??= Array.Empty<(AggregateMemberInfo, MetaModel)>();
        unresolved ??= Array.Empty<AggregateMemberInfo>();

        // ComputedDateTime uses local time, not UTC.
        var result = new AggregateResult
        {
            AppGroupId = group?.Id ?? string.Empty,
            AppGroupName = group?.Name ?? string.Empty,
            ComputedDateTime = DateTime.Now
        };

        result.Members.AddRange(resolved.Select(x => x.Member));
        result.Members.AddRange(unresolved);

        foreach (var member in unresolved)
        {
            result.Warnings.Add(new AggregateWarning
            {
                Type = AggregateWarningType.MissingAnalysis,
                AppId = member.AppId,
                Message = string.IsNullOrEmpty(member.ResolutionMessage)
                    ? $"App '{member.AppName}' has not been analyzed yet."
                    : member.ResolutionMessage
            });
        }

        // With nothing resolved, the three compute passes are skipped, so Fields and Tables gain
        // no entries and Size is never assigned here.
        if (resolved.Count == 0)
        {
            return result;
        }

        ComputeFields(result, resolved);
        ComputeTables(result, resolved);
        ComputeSize(result, resolved);

        return result;
    }

    private static void ComputeFields(AggregateResult result, IReadOnlyList<(AggregateMemberInfo Member, MetaModel Meta)> resolved)
    {
        // Outer key is the field name, compared ignoring case, so "Sales" and "sales" from
        // different apps merge under the first spelling seen. Inner key is MemberKey with the
        // default case-sensitive comparer.
        var fieldsByName = new Dictionary<string, Dictionary<string, FieldMeta>>(StringComparer.OrdinalIgnoreCase);

        foreach (var item in resolved)
        {
            var member = item.Member;
            var meta = item.Meta;
            foreach (var field in meta?.Fields ?? Enumerable.Empty<FieldMeta>())
            {
                if (string.IsNullOrEmpty(field?.Name))
                {
                    continue;
                }

                if (!fieldsByName.TryGetValue(field.Name, out var byMember))
                {
                    fieldsByName[field.Name] = byMember = new Dictionary<string, FieldMeta>();
                }

                // If one member's model holds two names that differ only by case, or two resolved
                // entries share a MemberKey, the later field overwrites the earlier one.
                byMember[member.MemberKey] = field;
            }
        }

        // Fields are emitted in dictionary enumeration order, not sorted by name.
        foreach (var entry in fieldsByName.Select(x => (x.Key, x.Value)))
        {
            var name = entry.Key;
            var byMemberKey = entry.Value;

            var field = new AggregateFieldResult { Name = name };
            // One usage row is added per resolved member, including members without the field, so
            // AppUsage.Count always equals resolved.Count.
            foreach (var item in resolved)
            {
                var member = item.Member;
                // source stays null when this member has no field of this name, which leaves
                // Contains false and the numeric values at their defaults.
                byMemberKey.TryGetValue(member.MemberKey, out var source);
                var appField = new AggregateFieldAppUsage
                {
                    AppId = member.AppId,
                    AppName = member.AppName,
                    CollectionServer = member.CollectionServer,
                    SpaceOrStream = member.SpaceOrStream,
                    Contains = source != null
                };

                if (source != null)
                {
                    appField.IsUsed = source.IsUsed;
                    appField.AlwaysInUse = source.AlwaysInUse;
                    appField.IsKey = source.IsKey;
                    appField.IsSystem = source.IsSystem;
                    appField.ByteSize = source.ByteSize;
                    appField.TotalBytes = source.TotalBytes;
                    appField.Cardinal = source.Cardinal;
                    appField.SrcTables = (source.SrcTables ?? Enumerable.Empty<string>()).ToList();
                }

                field.AppUsage.Add(appField);
            }

            // All roll-ups consider only apps that contain the field. The Count checks guard Max,
            // which throws on an empty sequence.
            var containingApps = field.AppUsage.Where(u => u.Contains).ToList();
            field.AppsContainingCount = containingApps.Count;
            field.AppsUsingCount = containingApps.Count(u => u.IsUsed);
            field.AlwaysInUseAnywhere = containingApps.Any(u => u.AlwaysInUse);
            field.IsKeyAnywhere = containingApps.Any(u => u.IsKey);
            field.IsSystemAnywhere = containingApps.Any(u => u.IsSystem);
            field.MaxSymbolByteSize = containingApps.Count > 0 ? containingApps.Max(u => u.ByteSize) : 0;
            field.MaxCardinal = containingApps.Count > 0 ? containingApps.Max(u => u.Cardinal) : 0;
            field.AggregateTotalBytes = containingApps.Sum(u => u.TotalBytes);
            // A field is droppable when at least one app has it, no app uses it, and no app marks
            // it always-in-use or key. Example: present in three apps, all unused, none key, gives
            // true.
            field.IsDroppable = field.AppsContainingCount > 0
                                && field.AppsUsingCount == 0
                                && !field.AlwaysInUseAnywhere
                                && !field.IsKeyAnywhere;
            // Savings is the largest single TotalBytes, not the sum: containing apps with 100, 400
            // and 250 give 400. Droppable system fields still report 0.
            field.EstimatedSharedModelSavings = field.IsDroppable && !field.IsSystemAnywhere
                ? containingApps.Max(u => u.TotalBytes)
                : 0;
            // System fields are never flagged as collision risks, whatever their cardinalities.
            field.HasIdentityCollisionRisk = !field.IsSystemAnywhere
                                             && HasIdentityCollision(containingApps);

            result.Fields.Add(field);
        }

        var collisions = result.Fields
            .Where(f => f.HasIdentityCollisionRisk)
            .Select(f => f.Name)
            .ToList();
        if (collisions.Count > 0)
        {
            // The message lists at most the first 10 names in field order and appends ", ..." when
            // there are more, while the count still shows the full total.
            var sample = string.Join(", ", collisions.Take(10));
            if (collisions.Count > 10)
            {
                sample += ", ...";
            }
            result.Warnings.Add(new AggregateWarning
            {
                Type = AggregateWarningType.FieldIdentityCollision,
                Message = $"{collisions.Count} field name(s) show the same cardinality across distinctly different apps, similar to the QMB shared model cardinality bug (QV-20256): {sample}."
            });
        }
    }

    /// <summary>
    /// Ignores cardinals of zero or below. Fewer than two positive values means no collision.
    /// Otherwise it is true when the largest exceeds ten times the smallest: 50 and 600 give true,
    /// because 600 &gt; 500, while 50 and 500 give false.
    /// </summary>
    private static bool HasIdentityCollision(List<AggregateFieldAppUsage> containingApps)
    {
        var cardinals = containingApps.Select(u => u.Cardinal).Where(c => c > 0).ToList();
        if (cardinals.Count < 2)
        {
            return false;
        }
        return cardinals.Max() > cardinals.Min() * 10d;
    }

    private static void ComputeTables(AggregateResult result, IReadOnlyList<(AggregateMemberInfo Member, MetaModel Meta)> resolved)
    {
        // Uses the same grouping as ComputeFields: table names ignore case, member keys do not,
        // and a later duplicate overwrites.
        var tablesByName = new Dictionary<string, Dictionary<string, TableMeta>>(StringComparer.OrdinalIgnoreCase);

        foreach (var item in resolved)
        {
            var member = item.Member;
            var meta = item.Meta;
            foreach (var table in meta?.Tables ?? Enumerable.Empty<TableMeta>())
            {
                if (string.IsNullOrEmpty(table?.Name))
                {
                    continue;
                }

                if (!tablesByName.TryGetValue(table.Name, out var byMember))
                {
                    tablesByName[table.Name] = byMember = new Dictionary<string, TableMeta>();
                }

                byMember[member.MemberKey] = table;
            }
        }

        foreach (var entry in tablesByName.Select(x => (x.Key, x.Value)))
        {
            var name = entry.Key;
            var byMemberKey = entry.Value;

            var table = new AggregateTableResult { Name = name };
            // As with fields, every resolved member gets a row, with Contains false and zeroed
            // numbers when it lacks the table.
            foreach (var item in resolved)
            {
                var member = item.Member;
                byMemberKey.TryGetValue(member.MemberKey, out var source);
                var appTable = new AggregateTableAppInfo
                {
                    AppId = member.AppId,
                    AppName = member.AppName,
                    CollectionServer = member.CollectionServer,
                    SpaceOrStream = member.SpaceOrStream,
                    Contains = source != null
                };

                if (source != null)
                {
                    appTable.NoOfRows = source.NoOfRows;
                    appTable.TotalBytes = source.TotalBytes;
                    appTable.NoOfFields = source.NoOfFields;
                }

                table.AppInfo.Add(appTable);
            }

            var containingApps = table.AppInfo.Where(t => t.Contains).ToList();
            table.AppsContainingCount = containingApps.Count;
            // MaxNoOfRows falls back to 0 when no app contains the table, because Max would throw
            // on an empty list.
            table.MaxNoOfRows = containingApps.Count > 0 ? containingApps.Max(t => t.NoOfRows) : 0;
            table.AggregateTotalBytes = containingApps.Sum(t => t.TotalBytes);
            result.Tables.Add(table);
        }
    }

    private static void ComputeSize(AggregateResult result, IReadOnlyList<(AggregateMemberInfo Member, MetaModel Meta)> resolved)
    {
        // Deduplicated bytes counts each field name once, at its largest symbol size across apps.
        // Droppable bytes totals the per-field savings. Both read result.Fields as ComputeFields
        // filled it.
        var size = new AggregateSizeResult
        {
            AggregateDeduplicatedBytes = result.Fields.Sum(f => f.MaxSymbolByteSize),
            AggregateUnusedDroppableBytes = result.Fields.Sum(f => f.EstimatedSharedModelSavings)
        };

        foreach (var item in resolved)
        {
            var member = item.Member;
            var meta = item.Meta;
            // A null model yields empty lists, so that app reports zero counts and sizes but still
            // gets a PerApp row.
            var fields = meta?.Fields ?? new List<FieldMeta>();
            var tables = meta?.Tables ?? new List<TableMeta>();
            var appBaseline = GetAppBaselineBytes(meta);

            // SumOfPerAppBytes adds up each app's baseline, so it counts shared fields once per
            // app, unlike AggregateDeduplicatedBytes.
            size.SumOfPerAppBytes += appBaseline;
            size.PerApp.Add(new AggregateSizeAppInfo
            {
                AppId = member.AppId,
                AppName = member.AppName,
                CollectionServer = member.CollectionServer,
                SpaceOrStream = member.SpaceOrStream,
                StaticByteSize = appBaseline,
                FieldSymbolBytes = fields.Sum(f => f.ByteSize),
                TableIndexBytes = tables.Sum(t => t.TotalBytes),
                FieldCount = fields.Count,
                UnusedFieldCount = fields.Count(f => !f.IsUsed),
                UnusedFieldBytes = fields.Where(f => !f.IsUsed).Sum(f => f.ByteSize)
            });
        }

        result.Size = size;
    }

    /// <summary>
    /// Returns 0 for a null model and otherwise StaticByteSize. If reading that property throws
    /// NullReferenceException, it falls back to table TotalBytes plus field ByteSize: tables of 300
    /// and 200 with fields totalling 40 give 540. A null list counts as 0.
    /// </summary>
    private static long GetAppBaselineBytes(MetaModel meta)
    {
        if (meta == null)
        {
            return 0;
        }
        try
        {
            return meta.StaticByteSize;
        }
        catch (NullReferenceException)
        {
            return (meta.Tables?.Sum(t => t.TotalBytes) ?? 0)
                   + (meta.Fields?.Sum(f => f.ByteSize) ?? 0);
        }
    }
}

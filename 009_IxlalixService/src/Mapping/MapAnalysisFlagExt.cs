/*
 * Extension methods that turn an AnalysisFlag into three view shapes: a mini view, a full view
 * model and an export row. The full and export mappings take a lookup from flag key to
 * AnalysisFlagLevel to attach a severity level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Service.ViewModels.Export;

namespace Ixlalix.Service.Mapping;

public static class MapAnalysisFlagExt
{
    public static AnalysisFlagMiniViewModel ToViewMini(this AnalysisFlag flag)
    {
        return new AnalysisFlagMiniViewModel
        {
            Type = flag.Flag.ToString(),
            MetaIdId = flag.MetaId.Id,
            IsCustomFlag = flag.IsCustomFlag,
            CustomLabel = flag.CustomLabel,
            CustomDescription = flag.CustomDescription
        };
    }

    public static List<AnalysisFlagMiniViewModel> ToViewMini(this IEnumerable<AnalysisFlag> flags)
    {
        // A null sequence maps to an empty list instead of null.
        return flags == null
            ? new List<AnalysisFlagMiniViewModel>()
            : flags.Select(metaFlag => metaFlag.ToViewMini()).ToList();
    }

    public static AnalysisFlagViewModel ToView(this AnalysisFlag meta, IReadOnlyDictionary<string, AnalysisFlagLevel> flagLevelLookup)
    {
        var result = meta.ToViewBase<AnalysisFlagViewModel>();
        result.Category = meta.Category;
        result.DetailStrings = meta.DetailStrings.ToArray();
        result.FlagId = meta.FlagId;
        result.Id = meta.MetaId.Id;
        result.Impact = meta.Impact;
        result.IsCustomFlag = meta.IsCustomFlag;
        result.CustomLabel = meta.CustomLabel;
        result.CustomDescription = meta.CustomDescription;
        result.RefCohortIdIds = meta.RefCohort.Select(metaId => metaId.Id).ToList();
        result.RefMetaName = meta.RefMetaName;
        // A missing RefMetaId becomes 0.
        result.RefMetaIdId = meta.RefMetaId?.Id ?? 0;
        result.Type = meta.Flag;
        // Custom flags are keyed by their label and built-in flags by enum name, for example
        // UnusedField, and this key selects the level.
        result.TypeKey = meta.IsCustomFlag ? meta.CustomLabel : meta.Flag.ToString();
        if (flagLevelLookup != null &&
            flagLevelLookup.TryGetValue(result.TypeKey, out var flagLevel))
        {
            // With no match, Level keeps the value ToViewBase or the view model gave it.
            result.Level = flagLevel;
        }

        return result;
    }

    public static ExportAnalysisFlagViewModel ToExportView(this AnalysisFlag meta, IReadOnlyDictionary<string, AnalysisFlagLevel> flagLevelLookup)
    {
        // Caution stays only when the lookup is null. On a miss TryGetValue sets level to the
        // enum's default value.
        var level = AnalysisFlagLevel.Caution;
        // Unlike ToView, this looks up the enum name even for custom flags.
        flagLevelLookup?.TryGetValue(meta.Flag.ToString(), out level);

        // A missing RefMetaId gives empty strings for both the id and the type.
        var result = new ExportAnalysisFlagViewModel
        {
            Category = meta.Category.ToString(),
            Description = meta.Description,
            Flag = meta.Flag.ToString(),
            Impact = meta.Impact,
            Level = level.ToString(),
            Label = meta.Label,
            MetaId = meta.MetaId.Id.ToString(),
            RefMetaId = meta.RefMetaId?.Id.ToString() ?? string.Empty,
            RefObjectType = meta.RefMetaId?.Type ?? string.Empty
        };
        return result;
    }
}

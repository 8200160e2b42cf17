/*
 * Builds a set of app-level KPI figures from a Collector's app metadata and keeps per-scope
 * figures in a list of KpiByVisibility entries. The constructor copies sizes, counts, calc time
 * and publish counts from CollectorAppMeta, then adds one entry with scope All that holds the
 * collector's flag type counts. The viz counts, flag totals and complexity score are all read from
 * the entry whose Visibility matches KpiScope, falling back to the first entry, and they yield -1
 * when the list is empty. GetKpiDatas turns those figures into label/value rows for a named group.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Meta;
using static Ixlalix.Shared.Model.Meta.Collector;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels;

public class KpiViewModel
{
#region new
    /// <summary>
    /// Leaves the list empty, so every scope-based figure reads -1 until entries are added.
    /// </summary>
    public KpiViewModel() { }
    /// <summary>
    /// A null collector leaves every property at its default, so DataModelSize stays -1 and
    /// KpiByVisibilities stays empty.
    /// </summary>
    public KpiViewModel(Collector? collector)
    {
        if (collector is null)
        {
            return;
        }
        var appMeta = collector.CollectorAppMeta;
        DataModelSize = appMeta.StaticByteSize;
        ReloadPeakMemoryBytes = appMeta.ReloadPeakMemoryBytes;
        TableCount = appMeta.TableCount;
        RowCount = appMeta.RowCount;
        FieldCount = appMeta.FieldCount;
        TotalCalcTime = appMeta.CalcTime;
        Published = appMeta.Published;
        PublishedSheetCount = appMeta.PublishedSheetCount;
        UnPublishedSheetCount = appMeta.UnPublishedSheetCount;
        PublishedVizCount = appMeta.PublishedVizCount;
        UnPublishedVizCount = appMeta.UnPublishedVizCount;
        // Only FlagTypeCounts is filled here, so this entry's viz counts and complexity score stay
        // at their initial -1.
        KpiByVisibilities.Add(new KpiByVisibility() { Visibility = KpiScope.All, FlagTypeCounts = collector.FlagTypeCounts });
    }
#endregion

#region public members
    public int TableCount { get; set; }
    public int FieldCount { get; set; }
    public long RowCount { get; set; }
    public long ReloadPeakMemoryBytes { get; set; }
    public long UserSize { get; set; }
    public long UserSizeUsedFields { get; set; }
    /// <summary>
    /// Computed on each read, not stored: UserSize 1000 with UserSizeUsedFields 600 gives 400.
    /// </summary>
    public long UserSizeUnUsedFields { get => UserSize - UserSizeUsedFields; }
    /// <summary>
    /// FieldCount minus the separately set UnusedFieldCount, so 50 fields with 8 unused gives 42.
    /// </summary>
    [DisplayFormat(DataFormatString = "N0")] public int UsedFieldCount => FieldCount - UnusedFieldCount;
    /// <summary>
    /// Subtracts from DataModelSize, which starts at -1 when no collector supplied it.
    /// </summary>
    public long UsedFieldSize => DataModelSize - UnusedFieldSize;
    [Display(Name = "Unused Field Count")]
    [DisplayFormat(DataFormatString = "N0")] public int UnusedFieldCount { get; set; }
    public long UnusedFieldSize { get; set; }
    public int TotalMasterMeasureCount { get; set; }
    /// <summary>
    /// Uses double division, so 30 master measures out of 40 gives 0.75, and a zero denominator
    /// yields Infinity or NaN instead of throwing.
    /// </summary>
    public double VizMasterMeasureCoverage => (double)VizMasterMeasureCount / VizMeasureCount;
    public int MasterMeasureDescriptionCount { get; set; }
    public int MasterMeasureUnusedCount { get; set; }
    /// <summary>
    /// Same ratio as the measure coverage, applied to dimensions: 12 master out of 16 gives 0.75.
    /// </summary>
    public double VizMasterDimensionCoverage => (double)VizMasterDimensionCount / VizDimensionCount;
    public int TotalMasterDimensionCount { get; set; }
    public int MasterDimensionDescriptionCount { get; set; }
    public int MasterDimensionUnusedCount { get; set; }
    public long TotalCalcTime { get; set; }
    public bool Published { get; set; }
    public int PublishedSheetCount { get; set; }
    public int UnPublishedSheetCount { get; set; }
    public int PublishedVizCount { get; set; }
    public int UnPublishedVizCount { get; set; }
    /// <summary>
    /// Sums the Count of each flag type in the selected entry; gives -1 when there is no entry or
    /// its FlagTypeCounts is null.
    /// </summary>
    public int FlagCount => VisibleKpi?.FlagTypeCounts?.Sum(x => x.Count) ?? -1;
    /// <summary>
    /// Returns an empty list instead of null, so callers can enumerate it without checks.
    /// </summary>
    public List<FlagTypeCount> FlagTypeCounts => VisibleKpi?.FlagTypeCounts ?? [];
    [DisplayFormat(DataFormatString = "N0")]
    public long DataModelSize { get; set; } = -1;
    public double AverageExpressionComplexityScore => VisibleKpi?.AverageExpressionComplexityScore ?? -1;
    public List<KpiByVisibility> KpiByVisibilities { get; init; } = [];
    public KpiScope KpiScope { get; set; }
    public int VizMeasureCount => VisibleKpi?.VizMeasureCount ?? -1;
    public int VizMasterMeasureCount => VisibleKpi?.VizMasterMeasureCount ?? -1;
    public int VizDimensionCount => VisibleKpi?.VizDimensionCount ?? -1;
    public int VizMasterDimensionCount => VisibleKpi?.VizMasterDimensionCount ?? -1;
    /// <summary>
    /// Takes the entry whose Visibility equals KpiScope; if none matches, the default-value
    /// overload of FirstOrDefault returns the first entry, or null when the list is empty. With
    /// only an All entry, every KpiScope value resolves to that entry.
    /// </summary>
    KpiByVisibility? VisibleKpi => KpiByVisibilities
                                    .FirstOrDefault(x => x.Visibility == KpiScope, KpiByVisibilities.Count > 0 ? KpiByVisibilities[0] : null);
#endregion

    /// <summary>
    /// Counts and the complexity score start at -1 and stay there unless a caller sets them.
    /// </summary>
    public class KpiByVisibility
    {
        public KpiScope Visibility { get; init; }
        public List<FlagTypeCount>? FlagTypeCounts { get; set; }
        public int VizDimensionCount { get; set; } = -1;
        public int VizMasterDimensionCount { get; set; } = -1;
        public int VizMeasureCount { get; set; } = -1;
        public int VizMasterMeasureCount { get; set; } = -1;
        public double AverageExpressionComplexityScore { get; set; } = -1;
    }

    /// <summary>
    /// For "vizmeasures" or "vizdimensions" it returns three rows: two counts formatted N0 and the
    /// master coverage formatted P0, so 0.75 shows as a whole percentage. Any other group string,
    /// including a different casing, gives an empty array.
    /// </summary>
    public KpiDataViewModel[] GetKpiDatas(string group)
    => group switch
    {
        "vizmeasures" =>
        [
            new KpiDataViewModel() { Label = "KpiData.Label.VizMeasures",        Value = string.Format("{0:N0}", VizMeasureCount) },
            new KpiDataViewModel() { Label = "KpiData.Label.VizMasterMeasures",  Value = string.Format("{0:N0}", VizMasterMeasureCount) },
            new KpiDataViewModel() { Label = "KpiData.Label.UsingMaster",        Value = string.Format("{0:P0}", VizMasterMeasureCoverage) },
        ],
        "vizdimensions" =>
        [
            new KpiDataViewModel() { Label = "KpiData.Label.VizDimensions",         Value = string.Format("{0:N0}", VizDimensionCount) },
            new KpiDataViewModel() { Label = "KpiData.Label.VizMasterDimensions",   Value = string.Format("{0:N0}", VizMasterDimensionCount) },
            new KpiDataViewModel() { Label = "KpiData.Label.UsingMaster",           Value = string.Format("{0:P0}", VizMasterDimensionCoverage) },
        ],
         _ => []
    };
}

using static Ixlalix.Shared.Model.Meta.Collector;
using Qlik.Engine;
using Ixlalix.Shared.Converters;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Filters;
using Ixlalix.Shared.ViewModels;
using System.Collections.Concurrent;
using System.Text.Json.Serialization;
using static Ixlalix.Shared.ViewModels.KpiViewModel;

namespace Ixlalix.Shared.Model.Meta
{
    public class MetaModel
    {
        // Master library label as returned by the collector on export and used for filtering
        public const string MasterLibraryLabel = "<Master Library>";

        // Selection Bar label as returned by the collector on export and used for filtering
        public const string SelectionBarLabel = "<Selection Bar>";

        public List<DerivedFields> DerivedFields { get; set; } = new List<DerivedFields>();

        // Use to invoke filtering logic. Reflects MetacontentExclusionList
        public List<SheetExpressionMeta> SheetExpressions { get; set; } = new List<SheetExpressionMeta>();

        [JsonConverter(typeof(ConcurrentBagConvertor<FunctionMeta>))]
        public ConcurrentBag<FunctionMeta> Functions { get; set; } = new ConcurrentBag<FunctionMeta>();
        public List<ExtensionMeta> Extensions { get; set; } = new List<ExtensionMeta>();

        // Should always be populated. Check for count > 0 before SDA
        // or Kpi Dashboard processing
        [JsonConverter(typeof(ConcurrentBagConvertor<CollectorError>))]
        public ConcurrentBag<CollectorError> CollectorErrors { get; set; } = new ConcurrentBag<CollectorError>();
        public List<CalcTimeMeta> CalcTimes { get; set; } = new List<CalcTimeMeta>();
        public List<AnalysisFlag> AnalysisFlags { get; set; } = new List<AnalysisFlag>();
        public List<StateMeta> States { get; set; } = new List<StateMeta>();
        
        // Use this count placeholder to invoke filtering. Reflects MetacontentExclusionList
        public List<ExpressionMetaBase> MiscExpressions { get; set; } = new List<ExpressionMetaBase>();
        public ScriptLogContent ScriptLogContent { get; set; } = new ScriptLogContent();

        // Used for KPI dashboard and not really referenced by SDA. Displayed as ram-used
        // in the collector report.
        public MemoryMeta Memory { get; set; } = new MemoryMeta();
        public List<ActionMeta> Actions { get; set; } = new List<ActionMeta>();

        #region This section new for v8
        // For internal collector bookeeping. Used to communicate discovery of problem objects 
        // when collector internally encounters an entity BSOD. Resolves to a models
        // Meta Base derivation. This object is not exported as part of the collector result.
        [JsonIgnore]
        [Newtonsoft.Json.JsonIgnore]        
        public List<MetaId> MetaIds { get; } = new List<MetaId>(); 

        #endregion This section new for v8

        /// <summary>
        /// Compared against "2.6.5" when deciding whether actions are counted.
        /// </summary>
        public string CollectorVersion { get; set; } = "";

        public string CollectorId { get; set; } = "";

        // Can be referenced to know which discovery level queries were run by the collector
        // to produced the report
        public string AnalysisVersion { get; set; } = "";

        [JsonIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<ExpressionMetaBase> AllExpressions
        {
            get
            {
                // Returns empty when master measures were never loaded. Union removes duplicate
                // expressions between the three sources by equality.
                if (MasterMeasures != null)
                {
                    return MasterMeasures.Union<ExpressionMetaBase>(VizObjectExpressions).Union(SheetExpressions);
                }
                return Enumerable.Empty<ExpressionMetaBase>();
            }
        }

        public IEnumerable<DimensionMetaBase> AllDimensions
        {
            get
            {
                // Returns empty when master dimensions were never loaded.
                if (MasterDimensions != null)
                {
                    return MasterDimensions.Union<DimensionMetaBase>(VizObjectDimensions);
                }
                return Enumerable.Empty<DimensionMetaBase>();
            }
        }

        private readonly object _scanIdLock = new();

        #region properties and members used by SDA but may not be needed here

        // SDA has ability to navigate to app if user deployment allows.
        public AppInfoMeta AppInfo { get; set; } = default!;

        // Metacontent currently does not exclude Bookmarks and other exclusion list items
        public List<BookmarkMeta> Bookmarks { get; set; } = default!;

        // Should not be populated until FieldsLookupsFlaggingAnalysis runs which Metacontent does not do. 
        // SDA does execute this and it can be re-run on NavLinkDataViewModelFactory refresh.
        public List<FieldMeta> Fields { get; set; } = default!;
        // SDA will disable lineage if missing

        [Newtonsoft.Json.JsonConverter(typeof(LineageCollectionConverter))]
        public LineageCollection Lineage { get; set; } = default!;

        // Used by SDA for .metacontent to create visual script descriptions where SDA only mode will not exist.
        public List<MasterDimensionMeta> MasterDimensions { get; set; } = default!;

        // Used by SDA for .metacontent to create visual script descriptions where SDA only mode will not exist.
        public List<MasterMeasureMeta> MasterMeasures { get; set; } = default!;

        public List<SheetMeta> Sheets { get; set; } = default!;

        public ScriptMeta Script { get; set; } = default!;

        // A lot of SDA filtering happens on this.
        public List<SheetObjectMeta> SheetObjects { get; set; } = default!;

        public List<TableMeta> Tables { get; set; } = default!;

        // Used by data model function to determine how many synthetic entities existed when the report was created
        public List<SourceKeyRecord> Keys { get; set; } = default!;
        public List<TableFieldMeta> TableFields { get; set; } = default!;

        // runs in FieldListNavViewModel
        public List<VariableMeta> Variables { get; set; } = default!;

        public List<VizObjectMeta> VizObjects { get; set; } = default!;

        // Metacontent does not filter Vizobject related dimensions on Master Library and Selection Bar
        public List<VizObjectDimensionMeta> VizObjectDimensions { get; set; }

        // Metacontent does not filter Vizobject related expressions on Master Library and Selection Bar
        public List<VizObjectExpressionMeta> VizObjectExpressions { get; set; } = default!;

        public ExpressionBNFMeta ExpressionBNF { get; set; }
        #endregion

        // Used by SDA only to invoke internal branding and basic app loading behavior compared to Metacontent and QlikDocToJSONStats
        public QlikPlatform QlikPlatform { get; set; }

        [JsonIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public long StaticByteSize
        {
            get
            {
                // The app's own static size is used when it is positive. Otherwise the size is
                // estimated from table bytes plus field bytes.
                if (AppInfo.StaticByteSize <= 0)
                {
                    return Tables.Sum(x => x.TotalBytes) + Fields.Sum(x => x.ByteSize);
                }
                else
                {
                    return AppInfo.StaticByteSize;
                }
            }

        }

        [JsonIgnore]
        [Newtonsoft.Json.JsonIgnore]
        public KpiViewModel KpiView => GetKpiView();

        private List<MetaCount> _metaCounts;
        private volatile List<StringIdentifier> _scanIdList;

        public IList<MetaCount> GetMetaCounts()
        {
            // The counts are built once and cached, so collections changed after the first call
            // are not reflected.
            if (_metaCounts != null)
            {
                return _metaCounts;
            }
            _metaCounts = new List<MetaCount>();

            AddMetaCount(AnalysisFlags);
            AddMetaCount(Sheets);
            AddMetaCount(Sheets.SelectMany(x => x.Expressions).ToList());
            AddMetaCount(Tables);
            AddMetaCount(Fields);
            AddMetaCount(Variables);
            AddMetaCount(VizObjects);
            AddMetaCount(MasterDimensions);
            AddMetaCount(VizObjectDimensions);
            AddMetaCount(MasterMeasures);
            AddMetaCount(MiscExpressions);
            AddMetaCount(VizObjectExpressions);
            AddMetaCount(Bookmarks);
            AddMetaCount(Functions);

            // Actions are counted only when the collector version is 2.6.5 or later.
            if (Util.IsVersionAtLeast(CollectorVersion, "2.6.5"))
            {
                AddMetaCount(Actions);
            }

            if (Script != null)
            {
                // The script is a single object, so it is recorded with its type name only and no
                // counts.
                _metaCounts.Add(new MetaCount { Type = "ScriptMeta" });
            }

            AddMetaCount(CollectorErrors);

            return _metaCounts;
        }

        public List<StringIdentifier> GetScanIdList()
        {
            // This is double-checked locking. The outer test avoids taking the lock once the list
            // is built, and the inner test stops two threads that waited on the lock from both
            // building it. The field is volatile so other threads see the finished list.
            if (_scanIdList == null)
            {
                lock (_scanIdLock)
                {
                    if (_scanIdList == null)
                    {
                        var list = new List<StringIdentifier>();
                        list.AddRange(Fields.Select(x => new StringIdentifier(x.Name, x)));
                        // Each derived field name points back to its parent field, so finding a
                        // derived name resolves to the source field.
                        list.AddRange(Fields.SelectMany(p => p.DerivedFieldNames, (parent, fieldname) => new StringIdentifier(fieldname, parent)));
                        list.AddRange(Variables.Select(x => new StringIdentifier(x.Name, x)));
                        // A master measure is listed under its title when it has one, otherwise
                        // under its label. Untitled measures whose label starts with '=' are left
                        // out, because that label is an expression and not a name.
                        list.AddRange(MasterMeasures.Where(x => !string.IsNullOrEmpty(x.Title) || !x.Label.StartsWith('=')).Select(x => new StringIdentifier(!string.IsNullOrEmpty(x.Title) ? x.Title : x.Label, x)));
                        list.AddRange(Bookmarks.Select(x => new StringIdentifier(x.Title, x)));

                        // Longest names come first so a scan matches the longest name before a
                        // shorter one it contains. Empty names are dropped because they would
                        // match anywhere.
                        _scanIdList = list.Where(x => x.Value.Length > 0).OrderByDescending(x => x.Value.Length).ToList();
                    }
                }
            }
            return _scanIdList;
        }
        private void AddMetaCount(IEnumerable<IMetaBase> list)
        {
            // A collection that is still null after loading gets no entry at all, rather than an
            // entry with a zero count.
            if (list is null)
            {
                return;
            }

            // Functions are counted by distinct common name, so the same function found in many
            // places counts once.
            if (list is IEnumerable<FunctionMeta>)
            {
                _metaCounts.Add(new MetaCount
                {
                    Type = list.GetType().GetGenericArguments()[0].Name,
                    TotalCount = list.Select(x => x.CommonName).Distinct().Count(),
                    FilteredCount = list.Select(x => x.CommonName).Distinct().Count()
                });
            }
            else
            {
                _metaCounts.Add(new MetaCount
                {
                    Type = list.GetType().GetGenericArguments()[0].Name,
                    TotalCount = list.Count(),
                    FilteredCount = list.Count()
                });
            }
        }


        /// <summary>
        /// Some fields may not be generated from the report such as DerivedFields. The idea is
        /// that this method patches up missing information after a report is loaded.
        /// </summary>
        /// <returns></returns>
        public MetaModel PatchAfterLoad()
        {
            if (DerivedFields.Any())
            {                
                // Only the first derived entry's source field is checked. If that field already
                // has derived names, the whole patch is skipped on the assumption that the report
                // already carried them.
                var sourceField = Fields.FirstOrDefault(x => x.Name == DerivedFields[0]?.SourceFieldName);
                // This is false when the source field is missing or its derived list is null,
                // because a null count does not equal 0.
                if (sourceField?.DerivedFieldNames?.Count() == 0)
                {
                    foreach (var derived in DerivedFields)
                    {
                        var theField = Fields.FirstOrDefault(x => x.Name == derived.SourceFieldName);
                        if (theField != null)
                        {
                            // The field's list is replaced by the derived entry's list, not merged
                            // with it.
                            theField.DerivedFieldNames = derived.DerivedFieldNames;
                        }
                    }
                }
            }
            return this;
        }

        // Used by UsageAnalysis for UsageMetricsViewModel and used by FilterResultViewModel for SDA
        public MetaBase GetMeta(int id)
        {
            // Returns null when no entry has this id, or when the entry's entity is not a
            // MetaBase.
            return MetaIds.Where(x => x.Id == id).Select(x => x).FirstOrDefault()?.MetaEntity as MetaBase;
        }

        private KpiViewModel GetKpiView()
        {
            // These sheet id sequences are lazy and are re-enumerated for each viz object checked.
            var sheetIdIsPublished = Sheets.Where(x => x.Published).Select(x => x.Id);
            var PublishedVizCount = VizObjects.Count(x => sheetIdIsPublished.Contains(x.SheetId));

            var sheetIdIsUnPublished = Sheets.Where(x => !x.Published).Select(x => x.Id);
            var UnPublishedVizCount = VizObjects.Count(x => sheetIdIsUnPublished.Contains(x.SheetId));

            var kpi = new KpiViewModel
            {
                DataModelSize = StaticByteSize,
                FieldCount = Fields.Count,
                MasterDimensionDescriptionCount = MasterDimensions.Count(x => !string.IsNullOrEmpty(x.Description)),
                MasterDimensionUnusedCount = MasterDimensions.Count(x => !x.IsUsed),
                MasterMeasureDescriptionCount = MasterMeasures.Count(x => !string.IsNullOrEmpty(x.Description)),
                MasterMeasureUnusedCount = MasterMeasures.Count(x => !x.IsUsed),
                Published = AppInfo.Published,
                PublishedSheetCount = Sheets.Count(x => x.Published),
                PublishedVizCount = PublishedVizCount,
                ReloadPeakMemoryBytes = AppInfo.ReloadPeakMemoryBytes,
                RowCount = Tables.Sum(x => x.NoOfRows),
                TableCount = Tables.Count,
                TotalCalcTime = CalcTimes.Sum(x => x.CalcTime),
                TotalMasterDimensionCount = MasterDimensions.Count,
                TotalMasterMeasureCount = MasterMeasures.Count,
                UnPublishedSheetCount = Sheets.Count(x => !x.Published),
                UnPublishedVizCount = UnPublishedVizCount,
                UnusedFieldCount = Fields.Count(x => !x.IsUsed),
                UnusedFieldSize = Fields.Where(x => !x.IsUsed).Sum(x => x.TotalBytes),
                UserSize = Fields.Sum(x => x.Cardinal) + Tables.Sum(x => x.NoOfRows),
                UserSizeUsedFields = Fields.Where(x => x.IsUsed).Sum(x => x.Cardinal) + Tables.Sum(x => x.NoOfRows)
            };

            kpi.KpiByVisibilities.Add(GetKpiForVisibility(KpiScope.All, new NoVisibilityFilterStrategy()));
            kpi.KpiByVisibilities.Add(GetKpiForVisibility(KpiScope.Base, new BaseVisibilityFilterStrategy()));
            kpi.KpiByVisibilities.Add(GetKpiForVisibility(KpiScope.User, new UserVisibilityFilterStrategy()));

            // A published app defaults to the All scope. An unpublished app shows only the Base
            // scope.
            kpi.KpiScope = kpi.Published ? KpiScope.All : KpiScope.Base;
            return kpi;
        }

        private KpiByVisibility GetKpiForVisibility(KpiScope visibility, IVisibilityFilterStrategy strategy)
        {
            // Only expressions whose complexity details say they can be scored are counted, so
            // unscored expressions do not pull the average down.
            var complexityScores = strategy.GetFilter<ExpressionMetaBase>().Invoke(AllExpressions).Select(x => x.ComplexityScoreDetails).Where(x => x.IsScorable).Select(x => x.Score);


            return new KpiByVisibility
            {
                FlagTypeCounts = strategy.GetFilter<AnalysisFlag>().Invoke(AnalysisFlags).GroupBy(x => x.Flag).Select(c => new FlagTypeCount { Type = c.Key, Count = c.Count() }).ToList(),
                Visibility = visibility,
                VizDimensionCount = strategy.GetFilter<VizObjectDimensionMeta>().Invoke(VizObjectDimensions).Count(),
                VizMasterDimensionCount = strategy.GetFilter<VizObjectDimensionMeta>().Invoke(VizObjectDimensions).Count(x => x.UsesMasterItem),
                VizMasterMeasureCount = strategy.GetFilter<VizObjectExpressionMeta>().Invoke(VizObjectExpressions).Count(x => x.PropertyPath == "qHyperCubeDef.qMeasures.qLibraryId"),
                VizMeasureCount = strategy.GetFilter<VizObjectExpressionMeta>().Invoke(VizObjectExpressions).Count(x => x.PropertyPath.StartsWith("qHyperCubeDef.qMeasures")),
                AverageExpressionComplexityScore = (double)complexityScores.Sum(x => x) / complexityScores.Count()
            };
        }
    }
}

/*
 * Tracks one collection-and-analysis run for an app. The constructor fixes its identity and
 * options, and the run then records timestamps for each phase, its status, progress, counts and
 * app metadata. Derived flags read Status to classify the run as collecting, in process or
 * completed, and IsLoaded reports whether a MetaModel is attached. Several members carry
 * JsonIgnore for both System.Text.Json and Newtonsoft, so the model, the analyzer steps and the
 * cancellation source never travel through JSON. KpiView is built lazily from the collector
 * itself, and once it is built, CollectorAppMeta is cleared.
 */
using System.Text.Json.Serialization;
using Ixlalix.Shared.Converters;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Shared.Model.Meta;

public class Collector
{
    /// <summary>
    /// Backing cache for KpiView; it stays null until the first read or until a value is assigned.
    /// </summary>
    private KpiViewModel? _kpiView;
    public string Id { get; init; }
    public string AppId { get; init; }
    public CollectorOptions CollectorOptions { get; init; }
    public string AppName { get; set; }
    public string UserName { get; init; }
    public string RequestSource { get; init; }
    public string? CollectionServer { get; set; }
    public string SpaceOrStream { get; set; }
    public DateTime CreatedDateTime { get; set; }
    public DateTime LastStartDateTime { get; set; }
    public DateTime CollectionStart { get; set; }
    public DateTime CollectionEnd { get; set; }
    public DateTime CalcTimeStart { get; set; }
    public DateTime CalcTimeEnd { get; set; }
    public string CurrentSelections { get; set; }
    public DateTime AnalysisStart { get; set; }
    public DateTime AnalysisEnd { get; set; }
    public DateTime CompletedDateTime { get; set; }
    public string HubUrl { get; set; }
    public string? ConnectionUserId { get; set; }
    public string? ServerConnectionType { get; set; }

    /// <summary>
    /// Status passes through a custom enum converter in JSON, and every Is* flag below reads it.
    /// </summary>
    [JsonConverter(typeof(EnumConvertor<CollectorStatus>))]
    public CollectorStatus Status { get; set; }

    /// <summary>
    /// Starts as an empty string rather than null, so a run without failures still has a usable
    /// message.
    /// </summary>
    public string ErrorMessage { get; set; } = "";

    public decimal Progress { get; set; }

    /// <summary>
    /// Both serializers ignore this member, so a collector rebuilt from JSON has no MetaModel, and
    /// IsLoaded reads false until one is set again.
    /// </summary>
    [JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public MetaModel? MetaModel { get; set; }

    public string CollectorVersion { get; set; }
    public bool CollectorIsLicensed { get; set; }
    public string? AnalysisVersion { get; set; }
    public string? QlikEngineVersion { get; set; }
    public QlikPlatform QlikPlatform { get; set; }
    public int UnProcessedPersonalSheets { get; set; }
    public int FlagCount { get; set; }
    public List<FlagTypeCount> FlagTypeCounts { get; set; }

    #region Not mapped to Database

    public bool IsCollecting => this.Status.IsOneOf(CollectorStatus.CollectingProperties,
        CollectorStatus.CollectingCalctime);

    /// <summary>
    /// Queued, Analyzing and both collecting statuses count as in process. Ready and Error fall
    /// outside it and are covered by IsCompleted, so a run in Error is completed but not in
    /// process.
    /// </summary>
    public bool IsInProcess => this.Status.IsOneOf(CollectorStatus.Queued, CollectorStatus.Analyzing) ||
                               this.IsCollecting;

    public bool IsCompleted => this.Status.IsOneOf(CollectorStatus.Ready, CollectorStatus.Error);

    public bool IsLoaded => this.MetaModel is not null;

    public bool IsError => this.Status == CollectorStatus.Error;

    public bool IsReady => this.Status == CollectorStatus.Ready;

    public long CollectionSize { get; set; }
    /// <summary>
    /// Defaults to 4 when neither the caller nor deserialization sets it.
    /// </summary>
    public int CollectorTaskLimit { get; set; } = 4;
    public DateTime LastAnalysisReference { get; set; }
    public bool IsImported { get; set; }

    public CollectorAppMeta CollectorAppMeta { get; set; } = new CollectorAppMeta();

    public KpiViewModel KpiView
    {
        get
        {
            // The first read constructs the view from this collector, and later reads return the
            // cached instance.
            if (_kpiView is null)
            {
                _kpiView = new KpiViewModel(this);
                if (_kpiView is not null)
                {
                    // Once the view is built, CollectorAppMeta is replaced with null. Code that
                    // needs CollectorAppMeta must read it before KpiView is first accessed,
                    // because the default new instance does not survive that first access.
                    this.CollectorAppMeta = null!;
                }
            }

            return _kpiView;
        }
        // Assigning a view skips construction and leaves CollectorAppMeta untouched.
        set => _kpiView = value;
    }

    public CollectorSteps CollectorSteps { get; set; } = new CollectorSteps();

    /// <summary>
    /// Unlike CollectorSteps, AnalyzerSteps is excluded from JSON and comes back as a fresh empty
    /// instance.
    /// </summary>
    [JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public CollectorSteps AnalyzerSteps { get; set; } = new CollectorSteps();

    [JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public CancellationTokenSource? CancellationTokenSource { get; set; }

    #endregion Not mapped to Database

    /// <summary>
    /// Pairs an analysis flag type with the count recorded for it.
    /// </summary>
    public class FlagTypeCount
    {
        public AnalysisFlagType Type { get; init; }
        public int Count { get; init; }
    }

    /// <summary>
    /// Leaves Id, AppId and CollectorOptions unset; their init-only setters still let object
    /// initializers or deserializers fill them.
    /// </summary>
    public Collector()
    {
    }

    /// <summary>
    /// Sets the three init-only identity values; every other member keeps its default.
    /// </summary>
    public Collector(string id, string appId, CollectorOptions options)
    {
        this.Id = id;
        this.AppId = appId;
        this.CollectorOptions = options;
    }
}

/// <summary>
/// Size, row, field, sheet and visualization counts for the collected app; every value starts at
/// zero or false.
/// </summary>
public class CollectorAppMeta
{
    public long StaticByteSize { get; set; }
    public long ReloadPeakMemoryBytes { get; set; }
    public int TableCount { get; set; }
    public long RowCount { get; set; }
    public int FieldCount { get; set; }
    public int CalcTime { get; set; }
    public int PublishedSheetCount { get; set; }
    public int UnPublishedSheetCount { get; set; }
    public int PublishedVizCount { get; set; }
    public int UnPublishedVizCount { get; set; }
    public bool Published { get; set; }
}

/*
 * Runs a fixed sequence of analyzers over one shared MetaModel and reports progress, timing and
 * failure through the collector and a callback. Each step is wrapped in a named start/stop pair on
 * the collector's AnalyzerSteps and followed by a cancellation check. Progress values rise from
 * 0.91 to 0.99 along the way. The MetaIds list is rebuilt at the start and again after flagging,
 * and item visibility is set last from that rebuilt list. A cancelled run ends quietly; any other
 * failure is reported and rethrown.
 */
using NLog;
using Ixlalix.Service.MetaCollectors;
using Ixlalix.Service.MetaAnalyzers.Analyzers;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Product;
using Ixlalix.Shared.Enums;

namespace Ixlalix.Service.MetaAnalyzers;

public class MetaAnalyzer
{
	private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
    private readonly MetaModel _metaModel;
    private readonly Collector _collector;
    /// <summary>
    /// The callback receives the collector id, a progress fraction, a status and a message.
    /// </summary>
    private readonly Action<string?, decimal, CollectorStatus, string> _progressChanged;
    private readonly ProjectConfiguration _projectConfiguration;
    private readonly CustomFlagRuleSet _customFlagRules;
    /// <summary>
    /// Optional. Without it, the token is CancellationToken.None and the run can never be
    /// cancelled.
    /// </summary>
    private readonly CancellationTokenSource? _cancellationTokenSource;
    /// <summary>
    /// Comes from configuration and is passed to the analyzers that take a parallelism argument.
    /// </summary>
    private readonly int _degreeOfParallelism;

    public MetaAnalyzer(MetaModel metaModel, Collector collector, Action<string?, decimal, CollectorStatus, string> progressChanged, CancellationTokenSource? cancellationTokenSource = null)
    {
        _metaModel = metaModel;
        _collector = collector;
        // Each new analyzer replaces the collector's step record, so timings recorded for an
        // earlier analysis are not kept.
        _collector.AnalyzerSteps = new CollectorSteps();
        _progressChanged = progressChanged;

        //if I didnt do it this way, then I would need to pass it through several layers as it isnt a service with DI yet
        var configurationService = new IxlalixConfigurationService(null);

        // All three configuration values are read once here. Later configuration changes do not
        // affect a run of this instance.
        _projectConfiguration = configurationService.GetProjectConfiguration();
        _degreeOfParallelism = configurationService.GetConfiguration().GetParallelismTarget();
        _customFlagRules = configurationService.GetCustomFlagRules();

        _cancellationTokenSource = cancellationTokenSource;
    }

    /// <summary>
    /// The step order matters. The post steps run after all primary analyzers, and relationships
    /// are set before the flags. Built-in flags come before custom flags and before the post-flag
    /// sheet pass. Item visibility runs last because it reads the rebuilt MetaIds list.
    /// </summary>
    public async Task Analyze()
	{
        try
        {
            Logger.Info($"Begin app meta analysis: {_collector?.Id}, version: {ProductInfo.Version}");
            Logger.Info($"Applying a parallelism target for IList enumeration of {_degreeOfParallelism} threads.");

            _metaModel.AnalysisVersion = ProductInfo.Version;

            // Checks cancellation before any work so that an already cancelled token stops the run
            // at once.
            CancellationIfRequested();
            AnalyzeStart("Rebuild meta ids");
            // Rebuilt first so the analyzers that follow start from a list matching the model's
            // current collections.
            RebuildMetaIds();
            AnalyzeEnd("Rebuild meta ids", _metaModel.MetaIds.Count);

            AnalyzeStart("Analyze fields");
            // The token lets an analyzer stop inside its own work. The explicit check after each
            // step also catches a request the analyzer did not act on.
            FieldsAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            // Progress is only reported after some steps. The success path never reports more than
            // 0.99; only the failure path reports 1.
            AnalyzeProgress(0.91);
            AnalyzeEnd("Analyze fields", _metaModel.Fields.Count);

            AnalyzeStart("Analyze master measures");
            MasterMeasureAnalyzer.Analyze(_metaModel, CancellationToken(), _degreeOfParallelism);
            CancellationIfRequested();
            AnalyzeProgress(0.92);
            AnalyzeEnd("Analyze master measures", _metaModel.MasterMeasures.Count);

            AnalyzeStart("Analyze master dimensions");
            await MasterDimensionAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeProgress(0.93);
            AnalyzeEnd("Analyze master dimensions", _metaModel.MasterDimensions.Count);

            AnalyzeStart("Analyze bookmarks");
            BookmarksAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze bookmarks", _metaModel.Bookmarks.Count);

            AnalyzeStart("Analyze sheets");
            SheetsAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze sheets", _metaModel.Sheets.Count);

            AnalyzeStart("Analyze sheet expressions");
            await SheetExpressionsAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze sheet expressions", _metaModel.SheetExpressions.Count);

            AnalyzeStart("Analyze viz objects");
            SheetObjectsAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeProgress(0.94);
            AnalyzeEnd("Analyze viz objects", _metaModel.SheetObjects.Count);

            AnalyzeStart("Analyze viz object dimensions");
            VizObjectDimensionsAnalyzer.Analyze(_metaModel, CancellationToken(), _degreeOfParallelism);
            CancellationIfRequested();
            AnalyzeProgress(0.95);
            AnalyzeEnd("Analyze viz object dimensions", _metaModel.VizObjectDimensions.Count);

            AnalyzeStart("Analyze viz object measures");
            VizObjectExpressionsAnalyzer.Analyze(_metaModel, CancellationToken(), _degreeOfParallelism);
            CancellationIfRequested();
            AnalyzeProgress(0.96);
            AnalyzeEnd("Analyze viz object measures", _metaModel.VizObjectExpressions.Count);

            AnalyzeStart("Analyze misc expressions");
            await MiscExpressionsAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeProgress(0.97);
            AnalyzeEnd("Analyze misc expressions", _metaModel.MiscExpressions.Count);

            AnalyzeStart("Analyze visualisations");
            VizObjectsAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze visualisations", _metaModel.VizObjects.Count);

            AnalyzeStart("Analyze extensions");
            ExtensionsAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze extensions", _metaModel.Extensions.Count);

            AnalyzeStart("Analyze table fields");
            TableFieldsAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze table fields", _metaModel.TableFields.Count);

            AnalyzeStart("Analyze tables");
            TablesAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze tables", _metaModel.Tables.Count);

            AnalyzeStart("Analyze variables");
            VariablesAnalyzer.Analyze(_metaModel, _degreeOfParallelism, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze variables", _metaModel.Variables.Count);

            AnalyzeStart("Analyze actions");
            ActionsAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze actions", _metaModel.Actions.Count);

            AnalyzeStart("Analyze memory");
            MemoryMetaAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze memory", 1);

            AnalyzeStart("Analyze post field lineage");
            // Receives the project's KeepFields option, so this post pass depends on collector
            // options as well as the model.
            FieldsAnalyzer.AnalyzePost(_metaModel, _projectConfiguration.CollectorOptionsProperties.KeepFields, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze post field lineage", _metaModel.Fields.Count);

            AnalyzeStart("Analyze post master measures");
            MasterMeasureAnalyzer.AnalyzePost(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze post master measures", _metaModel.MasterMeasures.Count);

            AnalyzeStart("Analyze post viz object measures");
            // Runs only after every primary analyzer has finished with the model.
            VizObjectExpressionsAnalyzer.CountTwins(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Analyze post viz object measures", _metaModel.VizObjectExpressions.Count);

            AnalyzeProgress(0.98);
            AnalyzeStart("Set meta model relationships");
            // Runs after the post passes and before app info and flagging.
            RelationshipBuilder.SetRelationships(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Set meta model relationships", 1);

            AnalyzeStart("Analyze app info");
            AppInfoAnalyzer.Analyze(_metaModel, CancellationToken());
            CancellationIfRequested();
            // Copies the app's space or stream to the collector; it is null when AppInfo is
            // absent.
            _collector.SpaceOrStream = _metaModel.AppInfo?.SpaceOrStream ?? null;
            AnalyzeEnd("Analyze app info", 1);

            AnalyzeStart("Set analysis flags");
            // Built-in flags depend on the project properties. The logged count is the total
            // number of flags in the model.
            FlagsAnalyzer.SetFlags(_metaModel, _projectConfiguration.ProjectProperties, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Set analysis flags", _metaModel.AnalysisFlags.Count);

            AnalyzeStart("Set custom analysis flags");
            // Custom rules run after the built-in flags, so the logged count covers both kinds.
            CustomFlagsAnalyzer.SetFlags(_metaModel, _customFlagRules, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Set custom analysis flags", _metaModel.AnalysisFlags.Count);

            AnalyzeStart("Post sheet analysis");
            // A post-flag pass, so it must follow both flagging steps.
            SheetsAnalyzer.AnalyzePostFlags(_metaModel, CancellationToken());
            CancellationIfRequested();
            AnalyzeEnd("Post sheet analysis", _metaModel.Sheets.Count);

            AnalyzeProgress(0.99);
            AnalyzeStart("Rebuild meta ids");
            // The second rebuild includes the flags and collector errors created since the first
            // rebuild.
            RebuildMetaIds();
            CancellationIfRequested();
            AnalyzeEnd("Rebuild meta ids", _metaModel.MetaIds.Count);

            AnalyzeStart("Setting lineage flags");
            // Visibility is copied from parent items found through MetaIds, so it needs the list
            // rebuilt just above.
            ItemVisibilityBuilder.SetMetaItemVisibilty(_metaModel);
            CancellationIfRequested();
            AnalyzeEnd("Setting lineage flags", 1);
        }
        catch (Exception e)
        {
            // Cancellation is logged at info level and swallowed. Analyze then returns normally
            // with the model only partly analyzed and no Failed status sent.
            if (e is OperationCanceledException)
            {
                Logger.Info($"Collector: {_collector?.Id}, was closed before scan: {_metaModel?.AppInfo?.Title}.");
            }
            else
            {
                var message = $"Analyzer Failure: {e.Message}";
                Logger.Error(e, message);
                // Reports progress 1 with the Failed and Stopped flags combined, then rethrows
                // with the original stack trace.
                _progressChanged?.Invoke(_collector?.Id, 1, CollectorStatus.Failed | CollectorStatus.Stopped, message);
                throw;
            }
        }
    }

    private CancellationToken CancellationToken()
    {
        return _cancellationTokenSource?.Token ?? System.Threading.CancellationToken.None;
    }

    private void AnalyzeProgress(double value)
    {
        // Intermediate progress is always sent with Running status and an empty message.
        _progressChanged?.Invoke(_collector?.Id, (decimal)value, CollectorStatus.Running, string.Empty);
    }

    private void CancellationIfRequested()
    {
        // The OperationCanceledException thrown here reaches the catch in Analyze, which treats it
        // as a normal stop.
        CancellationToken().ThrowIfCancellationRequested();
    }

    private void RebuildMetaIds()
    {
        // The list is cleared before refilling, so calling this twice never duplicates entries.
        // The AppInfo entry is null when AppInfo is absent.
        _metaModel.MetaIds.Clear();
        _metaModel.MetaIds.Add(_metaModel.AppInfo?.MetaId);
        AddMetaItemsToMetaIds(_metaModel.Actions);
        AddMetaItemsToMetaIds(_metaModel.AnalysisFlags);
        AddMetaItemsToMetaIds(_metaModel.Bookmarks);
        AddMetaItemsToMetaIds(_metaModel.CalcTimes);
        AddMetaItemsToMetaIds(_metaModel.CollectorErrors);
        AddMetaItemsToMetaIds(_metaModel.Extensions);
        AddMetaItemsToMetaIds(_metaModel.Fields);
        AddMetaItemsToMetaIds(_metaModel.Functions);
        AddMetaItemsToMetaIds(_metaModel.Lineage.LineageMetas);
        AddMetaItemsToMetaIds(_metaModel.MiscExpressions);
        AddMetaItemsToMetaIds(_metaModel.MasterDimensions);
        AddMetaItemsToMetaIds(_metaModel.MasterMeasures);
        _metaModel.MetaIds.Add(_metaModel.Memory.MetaId);
        AddMetaItemsToMetaIds(_metaModel.Sheets);
        AddMetaItemsToMetaIds(_metaModel.SheetExpressions);
        AddMetaItemsToMetaIds(_metaModel.Tables);
        AddMetaItemsToMetaIds(_metaModel.TableFields);
        AddMetaItemsToMetaIds(_metaModel.Variables);
        AddMetaItemsToMetaIds(_metaModel.VizObjects);
        AddMetaItemsToMetaIds(_metaModel.VizObjectDimensions);
        AddMetaItemsToMetaIds(_metaModel.VizObjectExpressions);
    }

    private void AnalyzeStart(string name)
    {
        // Steps are keyed by name, and "Rebuild meta ids" is started twice during one run.
        _collector.AnalyzerSteps.Start(name);
    }

    private void AnalyzeEnd(string name, int count)
    {
        // The count passed is the size of the collection the step worked on, or 1 for
        // single-object steps.
        _collector.AnalyzerSteps.Stop(name, count);
    }

    private void AddMetaItemsToMetaIds(IEnumerable<IMetaBase> metaItems)
    {
        // Appends each item's MetaId in the order of the collection.
        _metaModel.MetaIds.AddRange(metaItems?.Select(x => x.MetaId));
    }
}

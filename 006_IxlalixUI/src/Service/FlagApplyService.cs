/*
 * Turns analysis flags into proposed changes for a Qlik app, checks those changes against the live
 * app, and applies or undoes them through a session HTTP API. GetProposedChanges loads the
 * collector and branches on the flag type. Inline definitions are repointed at a library measure,
 * and measure or dimension cohorts are merged into one selected item while the others are
 * destroyed. For file refs, one library item is destroyed. The ValidateState overloads write the
 * app's current state onto the change objects, and ApplyChangesAsync streams one ChangeResult per
 * attempted change. UndoChangeAsync sends the undo form of recorded results back through
 * ApplyChangesAsync, and every request route ends with the user's active connection id.
 */
using System.Collections.Immutable;
using System.Dynamic;
using Microsoft.Extensions.Logging;

using Qlik.Engine;
using Ixlalix.Shared.AppPatch;
using Ixlalix.Shared.AppPatch.Changes;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.Shared.ViewModels.Syntax;

using Qlik.Sense.Client;

using Ixlalix.Shared.Model.Syntax;
using Newtonsoft.Json.Linq;


using System.Web;
using Ixlalix.Shared.Enums;

namespace Ixlalix.UI.Service;

/// <summary>
/// Holds no state of its own beyond the injected services. Collector data is read through the
/// analysis service, and the app is reached through routes built from ApiDefaults.Route, the
/// URL-encoded app id and a connection id.
/// </summary>
internal sealed class FlagApplyService : IFlagApplyService
{
    /// <summary>
    /// Used only by ApplyChangesAsync, which logs one start line and one audit string per
    /// ChangeResult.
    /// </summary>
    private readonly ILogger<IFlagApplyService> _logger;
    /// <summary>
    /// Supplies collectors, typed views of collected objects and the id lists of flag cohorts.
    /// </summary>
    private readonly IAnalysisService _analysisService;
    /// <summary>
    /// Carries every read, post, patch and delete sent to the session routes.
    /// </summary>
    private readonly IHttpService _httpService;
    /// <summary>
    /// Source of the active connection id and of the user name stamped on each ChangeResult.
    /// </summary>
    private readonly IApplicationStateService _applicationStateService;

    public FlagApplyService(
        ILogger<IFlagApplyService> logger,
        IAnalysisService analysisService,
        IHttpService httpService,
        IApplicationStateService applicationStateService)
    {
        // A null dependency fails construction with an ArgumentException, so the other members use
        // these fields without null checks.
        _logger = logger ?? throw new ArgumentException(Messages.Message_LoggerCannotBeNull);
        _analysisService = analysisService ?? throw new ArgumentException(Messages.Message_AnalysisServiceCannotBeNull);
        _httpService = httpService ?? throw new ArgumentException(Messages.Message_HttpServiceCannotBeNull);
        _applicationStateService = applicationStateService ?? throw new ArgumentException(Messages.Message_ApplicationStateServiceCannotBeNull);
    }

    /// <summary>
    /// Builds changes without applying them; the collector supplies the app id and the view scope.
    /// Flag types without a case here throw NotImplementedException. IsImplemented reports the same
    /// set of types, with a version check for calculated dimensions.
    /// </summary>
    public async Task<IEnumerable<IProposedChange>> GetProposedChanges(AnalysisFlagViewModel flag, string collectorId)
    {
        CollectorViewModel collector = await _analysisService.GetCollector(collectorId);

        switch (flag.Type)
        {
            // RefMetaIdId names the flagged expression, and its ObjectId finds the visualization
            // holding it. The result is a single object change that replaces the inline Def with
            // MatchingMeasureLibraryId. If no visualization is found, the meta type and name fall
            // back to empty strings.
            case AnalysisFlagType.CalculatedDimensions:
                {
                    ExpressionViewModel master = await _analysisService.GetViewSingle<ExpressionViewModel>(collector.Id, flag.RefMetaIdId);
                    VizObjectViewModel viz = (await _analysisService.GetViewAsync<VizObjectViewModel>(collector.Id))
                        .FirstOrDefault(x => x.Id == master.ObjectId);

                    List<ProposedObjectChange> changes =
                    [
                        PatchBuilder.ChangeDefToLibraryId(collector.AppId, master.ObjectId, master.FullPropertyPath, master.MatchingMeasureLibraryId, master.Def, viz?.MetaId.Type ?? string.Empty,
                            viz?.Name ?? string.Empty)
                    ];

                    return changes;
                }

            // All members of the cohort are repointed at one new library measure, whose id is a
            // fresh GUID shared across the loop. The flag is re-read through GetViewSingle to get
            // RefCohortIdIds.
            case AnalysisFlagType.ExperimentalExpressions:
                {
                    List<IProposedChange> changes = [];
                    AnalysisFlagViewModel experimentalFlag = await _analysisService.GetViewSingle<AnalysisFlagViewModel>(collector.Id, flag.Id);
                    string refLibraryId = Guid.NewGuid().ToString();

                    // Pairs each cohort id with its position so that only the first member creates
                    // the library measure.
                    foreach ((int refId, int index) in experimentalFlag.RefCohortIdIds.Select((value, index) => (value, index)))
                    {
                        ExpressionViewModel refExpression = (await _analysisService.GetViewAsync<ExpressionViewModel>(collector.Id))
                            .FirstOrDefault(x => x.MetaId.Id == refId);
                        // The Copy comes first and has MustSucceed set, so if the measure cannot
                        // be created ApplyChangesAsync stops before any patch refers to its id.
                        // For example, cohort [11, 12, 13] yields four changes: Copy, then
                        // repoints for 11, 12 and 13.
                        if (index == 0)
                        {
                            changes.Add(new ProposedMeasureChange()
                            {
                                ChangeType = ProposedMeasureChange.MeasureChangeType.Copy,
                                AppId = collector.AppId,
                                MustSucceed = true,
                                ChangeMetaType = refExpression.MetaId.Type,

                                MeasureProperties = QlikObjectHelper.CreateMeasureProperties(string.Empty, refExpression.Def, refLibraryId, [Messages.Message_NxmMeasureExtensionPropertyUseCount])
                            });
                        }

                        // The object name is empty when no visualization holds the expression; the
                        // meta type always comes from the expression.
                        VizObjectViewModel viz = (await _analysisService.GetViewAsync<VizObjectViewModel>(collector.Id))
                            .FirstOrDefault(x => x.Id == refExpression.ObjectId);
                        changes.Add(PatchBuilder.ChangeDefToLibraryId(collector.AppId, refExpression.ObjectId, refExpression.FullPropertyPath, refLibraryId, refExpression.Def, refExpression.MetaId.Type, viz?.Name ?? string.Empty));
                    }

                    return changes;
                }

            // The most-used cohort member becomes the target, because the list is sorted by
            // UseCount descending and the first entry is marked Selected. An empty cohort makes
            // First throw InvalidOperationException.
            case AnalysisFlagType.MasterAndAdHocMeasures:
            case AnalysisFlagType.DuplicateMasterMeasures:
                {

                    List<SelectedExpressionView> measures = await GetMeasureCohort(flag, collectorId);
                    measures = measures.OrderByDescending(x => x.UseCount).ToList();
                    measures.First().Selected = true;
                    return await GetProposedChangesMasterMeasure(flag, collectorId, measures);
                }

            // Same selection rule as for measures: the dimension with the highest UseCount becomes
            // the target.
            case AnalysisFlagType.MasterAndAdHocDimensions:
            case AnalysisFlagType.DuplicateMasterDimensions:
                {
                    List<SelectedDimensionView> dimensions = await GetDimensionCohort(flag, collectorId);
                    dimensions = dimensions.OrderByDescending(x => x.UseCount).ToList();
                    dimensions.First().Selected = true;
                    return await GetProposedChangesMasterDimension(flag, collectorId, dimensions);
                }
            // The kind of file reference is read from the flag's DetailStrings inside the helper.
            case AnalysisFlagType.FileRefs:
                {
                    return await GetFileRefProposedChanges(flag, collectorId);
                }

            default:
                throw new NotImplementedException($"{Messages.Message_NoChangeFor} {flag.Type} {Messages.Message_NotImplemented}");
        }
    }

    /// <summary>
    /// Takes a list already marked by the caller and merges every unselected measure into the first
    /// Selected one. With fewer than two entries or no selection it returns an empty list. Changes
    /// come in this order: repoint object references, destroy the merged measures, and for
    /// DuplicateMasterMeasures only, rewrite expressions that name them by label.
    /// </summary>
    public async Task<IEnumerable<IProposedChange>> GetProposedChangesMasterMeasure(AnalysisFlagViewModel flag, string collectorId, List<SelectedExpressionView> measures)
    {
        if (measures.Count < 2 || !measures.Any(x => x.Selected))
        {
            return [];
        }

        CollectorViewModel collector = await _analysisService.GetCollector(collectorId);
        // Only the first Selected entry is the target. Further selected entries are excluded by
        // the !Selected filter below, so they are neither repointed nor destroyed.
        string appliedId = measures.First(x => x.Selected).LibraryId;
        // This label, after passing through Util.InBrackets, is the exact text inserted wherever a
        // merged label is replaced.
        string appliedLabel = Util.InBrackets(measures.First(x => x.Selected).Label);

        // Library ids of the measures to merge away; they drive the repoints, the destroys and the
        // expression filter.
        string[] measureIdsToChange = [..measures.Where(x => !x.Selected).Select(x => x.LibraryId)];

        List<IProposedChange> changes = [];

        // Only expressions that sit inside an object and reference a merged library id become
        // repoints; library-only expressions are skipped here.
        IEnumerable<ExpressionViewModel> measureExpressions = (await _analysisService.GetViewAsync<ExpressionViewModel>(collector.Id))
            .Where(x =>
                measureIdsToChange.Contains(x.LibraryId) && !string.IsNullOrEmpty(x.ObjectId));

        foreach (ExpressionViewModel measureExpression in measureExpressions)
        {
            VizObjectViewModel viz = (await _analysisService.GetViewAsync<VizObjectViewModel>(collector.Id))
                .FirstOrDefault(x => x.Id == measureExpression.ObjectId);

            // The new value is appliedId and the old value the expression's current LibraryId. The
            // last argument names the Library_Id property as the one to change.
            changes.Add(PatchBuilder.ChangeValue(collector.AppId,
                measureExpression.ObjectId,
                measureExpression.FullPropertyPath,
                appliedId,
                measureExpression.LibraryId,
                viz?.MetaId.Type ?? string.Empty,
                viz?.Name ?? string.Empty,
                nameof(ProposedPropertyChange.ChangeValueProperty.Library_Id) // use library id
            ));
        }

        // Each destroy carries properties that hold only the library id. When the destroy is
        // applied, ApplyChangesAsync replaces them with the measure's fetched properties before
        // deleting it.
        foreach (string measureId in measureIdsToChange)
        {
            changes.Add(new ProposedMeasureChange
            {
                ChangeType = ProposedMeasureChange.MeasureChangeType.Destroy,
                AppId = collector.AppId,
                MeasureProperties = QlikObjectHelper.CreateMeasureProperties(string.Empty, string.Empty, measureId, null)
            });
        }

        // Duplicate master measures can also be named by label inside other expressions' text, so
        // those definitions are rewritten as well.
        if (flag.Type == AnalysisFlagType.DuplicateMasterMeasures)
        {
            string[] measureLabelsToChange = [..measures.Where(x => !x.Selected).Select(x => x.Label)];

            // MeasureNames is split on commas with entries trimmed, and an expression qualifies
            // when any entry exactly equals a merged label.
            List<ExpressionViewModel> measureExpressionsToFix =  (await _analysisService.GetViewAsync<ExpressionViewModel>(collector.Id))
                .Where(x => x.MeasureNames.Split(',', StringSplitOptions.TrimEntries).Any(name => measureLabelsToChange.Contains(name)))
                .ToList();

            foreach (ExpressionViewModel expr in measureExpressionsToFix)
            {
                // Running shift between positions in the original Def and in the edited def,
                // caused by earlier replacements of a different length.
                int offset = 0;
                string def = expr.Def;
                // Positions come from Const identifiers matching a merged label, converted from
                // line and column to a buffer index against the original Def. They are sorted
                // ascending so the running offset is valid for each later position.
                List<(string name, int bufferPos)> bufferPositions = [.. expr.ExpressionIdentifiers
                    .Where(x => x.IdentifierType == ExpressionIdentifier.Type.Const && measureLabelsToChange.Contains(x.Identifier))
                    .Select(y =>
                        (name: y.Identifier, bufferPos: ExpressionHelper.GetBufferPosition(expr.Def, y.StartLine, y.StartColumn)))
                    .OrderBy(x => x.bufferPos)];

                foreach ((string name, int bufferPos) in bufferPositions)
                {
                    int length = name.Length;
                    int pos = bufferPos + offset;
                    // A label starting with '[', '"' or '`' is wrapped, so its two delimiters are
                    // removed as well. For example, in "Sum([Old])" the name "Old" at position 4
                    // removes "[Old]" (length 5); inserting "[Total]" adds 2 to the offset, so a
                    // later match at original position 20 is edited at 22.
                    if (Util.IsOneOf(def[pos], ['[', '"', '`']))
                    {
                        length = length + 2;
                    }
                    def = def.Remove(pos, length);
                    def = def.Insert(pos, appliedLabel);
                    offset += appliedLabel.Length - length;
                }

                // The object name defaults to the expression's MetaName. It is replaced by the
                // visualization's name, and usedInKpiType is set, only when the expression's
                // ObjectId resolves to a visualization.
                string objectName = expr.MetaName;
                string usedInKpiType = string.Empty;
                if (!string.IsNullOrEmpty(expr.ObjectId))
                {
                    VizObjectViewModel viz = (await _analysisService.GetViewAsync<VizObjectViewModel>(collector.Id)).FirstOrDefault(x => x.Id == expr.ObjectId);
                    if (viz != null)
                    {
                        objectName = viz.Name;
                        usedInKpiType = nameof(VizObjectViewModel);
                    }
                }

                // The change pairs the rewritten def with the unchanged original Def as its old
                // value. The target id is the result of Util.FirstValue over ObjectId then
                // LibraryId.
                changes.Add(PatchBuilder.ChangeValue(collector.AppId, Util.FirstValue(expr.ObjectId, expr.LibraryId), expr.FullPropertyPath, def, expr.Def, expr.MetaId.Type, objectName, usedInKpiType));
            }
        }

        return changes;
    }

    /// <summary>
    /// Mirrors the measure merge with three differences: no label rewriting, a missing
    /// visualization aborts the whole proposal, and destroy changes carry full properties fetched
    /// now instead of a bare id.
    /// </summary>
    public async Task<IEnumerable<IProposedChange>> GetProposedChangesMasterDimension(AnalysisFlagViewModel flag, string collectorId, List<SelectedDimensionView> dimensions)
    {
        if (dimensions.Count < 2 || !dimensions.Any(x => x.Selected))
        {
            return [];
        }

        CollectorViewModel collector = await _analysisService.GetCollector(collectorId);
        string appliedId = dimensions.First(x => x.Selected).LibraryId;

        string[] dimensionIdsToChange = [.. dimensions.Where(x => !x.Selected).Select(x => x.LibraryId)];

        List<IProposedChange> changes = [];

        IEnumerable<DimensionViewModel> dimensionExpressions = (await _analysisService.GetViewAsync<DimensionViewModel>(collector.Id))
            .Where(x =>
                dimensionIdsToChange.Contains(x.LibraryId) && !string.IsNullOrEmpty(x.ObjectId));

        foreach (DimensionViewModel dimension in dimensionExpressions)
        {
            VizObjectViewModel viz = (await _analysisService.GetViewAsync<VizObjectViewModel>(collector.Id))
                .FirstOrDefault(x => x.Id == dimension.ObjectId);

            // Throws instead of dropping the reference, so no partial change list is returned when
            // a holding object is missing.
            if (viz == null)
            {
                throw new InvalidOperationException($"Cannot find visualization object with id {dimension.ObjectId} for dimension {dimension.Label}");
            }

            if (viz.IsMasterVisualization && !viz.InMasterLibrary)
            {
                continue; // Skip master visualizations that are not in the library
            }

            // Passes Messages.Message_Library as the property argument, where the measure path
            // passes the Library_Id name.
            changes.Add(PatchBuilder.ChangeValue(collector.AppId,
                    dimension.ObjectId,
                    dimension.FullPropertyPath,
                    appliedId,
                    dimension.LibraryId,
                    viz.MetaId.Type,
                    viz.Name,
                    Messages.Message_Library
                ));
        }

        // When no state or user is present this is empty, and each route ends in an empty segment.
        string connectionId = _applicationStateService.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;

        // One GET per merged dimension. Any failed fetch throws, and all changes built so far are
        // discarded.
        foreach (string dimensionId in dimensionIdsToChange)
        {
            BaseResponse<DimensionProperties> dim = await _httpService.GetResponse<DimensionProperties>($"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(collector.AppId)}/dimension/{dimensionId}/{connectionId}");
            if (!dim.IsSuccessful)
            {
                throw new InvalidOperationException($"Failed to retrieve destroy dimension properties for measure {dimensionId}");
            }
            DimensionProperties dimProp = dim.Data;
            changes.Add(new ProposedDimensionChange()
            {
                ChangeType = ProposedDimensionChange.DimensionChangeType.Destroy,
                AppId = collector.AppId,
                DimensionProperties = dimProp
            });
        }

        return changes;
    }

    /// <summary>
    /// Destroys the single library item a file-reference flag points at. The second entry of
    /// DetailStrings selects a measure or a dimension. A null or one-element array gives an empty
    /// type, which throws.
    /// </summary>
    private async Task<IEnumerable<IProposedChange>> GetFileRefProposedChanges(AnalysisFlagViewModel flag, string collectorId)
    {
        CollectorViewModel collector = await _analysisService.GetCollector(collectorId);

        string connectionId = _applicationStateService.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;
        string[] fileDetails = flag.DetailStrings is null ? [] : flag.DetailStrings;
        string fileType = fileDetails.Length > 1 ? fileDetails[1] : string.Empty;

        // A type equal to the VizObjectViewModel type name means the referenced item is a library
        // measure. Its full properties are fetched up front and stored on the destroy change.
        if (fileType == nameof(VizObjectViewModel))
        {
            ExpressionViewModel mEx = await _analysisService.GetViewSingle<ExpressionViewModel>(collector.Id, flag.RefMetaIdId);

            BaseResponse<MeasureProperties> response = await _httpService.GetResponse<MeasureProperties>($"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(collector.AppId)}/measure/{mEx.LibraryId}/{connectionId}");
            if (!response.IsSuccessful)
            {
                throw new InvalidOperationException($"{Messages.Message_FileRefUseFailure1}{mEx.LibraryId}{Messages.Message_FileRefUseFailure2}");
            }

            return [new ProposedMeasureChange() { ChangeType = ProposedMeasureChange.MeasureChangeType.Destroy, AppId = collector.AppId, MeasureProperties = response.Data }];
        }
        else if (fileType == Messages.Message_Dimension)
        {
            // Same path for dimensions: the referenced library dimension is fetched and wrapped in
            // one Destroy change.
            DimensionViewModel mEx = await _analysisService.GetViewSingle<DimensionViewModel>(collector.Id, flag.RefMetaIdId);

            BaseResponse<DimensionProperties> response = await _httpService.GetResponse<DimensionProperties>($"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(collector.AppId)}/dimension/{mEx.LibraryId}/{connectionId}");
            if (!response.IsSuccessful)
            {
                throw new InvalidOperationException($"Failed to retrieve destroy dimension properties for measure {mEx.LibraryId}{Messages.Message_FileRefUseFailure2}");
            }

            return [new ProposedDimensionChange() { ChangeType = ProposedDimensionChange.DimensionChangeType.Destroy, AppId = collector.AppId, DimensionProperties = response.Data }];
        }

        else
        {
            // Any other type text, including the empty one, ends the call with
            // NotImplementedException.
            throw new NotImplementedException($"{Messages.Message_FileRefUseError1}{fileType}{Messages.Message_FileRefUseError2}");
        }
    }

    /// <summary>
    /// Yields nothing when there are no recorded results. Otherwise it maps each result's change to
    /// its undo change, in stored order, and streams them through ApplyChangesAsync with isUndo
    /// set. The mapping is lazy, so GetUndoChange runs as each item is applied. The results are
    /// cleared only after the caller enumerates to the end; stopping early leaves them in place.
    /// </summary>
    public async IAsyncEnumerable<ChangeResult> UndoChangeAsync(AnalysisFlagViewModel flag)
    {
        if (flag.ChangeResults is null || flag.ChangeResults.Count == 0)
        {
            yield break; // No changes to undo
        }

        IEnumerable<IProposedChange> changes = flag.ChangeResults.Select(x => x.Change.GetUndoChange());

        await foreach (ChangeResult item in ApplyChangesAsync(changes, isUndo: true))
        {
            yield return item;
        }

        flag.ChangeResults.Clear(); // Clear the change results after undoing them
    }

    /// <summary>
    /// Covers the same seven flag types that GetProposedChanges handles; any other type reports
    /// false.
    /// </summary>
    public bool IsImplemented(AnalysisFlagType type, string appVersion)
    {
        switch (type)
        {
            case AnalysisFlagType.CalculatedDimensions:
                {
                    // Calculated dimensions depend on Util.IsVersionAtLeast accepting appVersion
                    // against "2025-11".
                    return Util.IsVersionAtLeast(appVersion, "2025-11");
                }
            case AnalysisFlagType.MasterAndAdHocDimensions:
            case AnalysisFlagType.DuplicateMasterDimensions:
            case AnalysisFlagType.MasterAndAdHocMeasures:
            case AnalysisFlagType.DuplicateMasterMeasures:
            case AnalysisFlagType.ExperimentalExpressions:
            case AnalysisFlagType.FileRefs:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Routes each change by its runtime type and writes the findings onto the change objects;
    /// nothing is returned. Change types not listed are skipped without error. A null connectionId
    /// is resolved inside each overload.
    /// </summary>
    public async Task ValidateState(IEnumerable<IProposedChange> validations, string? connectionId = null)
    {
        foreach (IProposedChange change in validations)
        {

            switch (change)
            {
                case ProposedObjectChange objChange:
                    // Object changes are checked property by property, using the app, object and
                    // meta type of the owning change.
                    await ValidateState(objChange.PropertyChanges, change.AppId, change.ObjectId, change.ChangeMetaType, connectionId);
                    break;
                case ProposedMeasureChange measureChange:
                    await ValidateState(measureChange, connectionId);
                    break;

                case ProposedDimensionChange dimChange:
                    await ValidateState(dimChange, connectionId);
                    break;
            }
        }
    }

    /// <summary>
    /// Fills CurrentActualValue for each property change so it can be compared with the expected
    /// old value. A failed fetch sets Error on that property only.
    /// </summary>
    private async Task ValidateState(IEnumerable<ProposedPropertyChange> validations, string appId, string objectId, string changeMetaType, string? connectionId = null, CancellationToken token = default)
    {
        connectionId ??= _applicationStateService.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;

        JObject? jObj = null;

        foreach (ProposedPropertyChange validation in validations)
        {
            // Variable-type changes are read through the measure route, the same route
            // ApplyChangesAsync patches for them. This costs one request per property change.
            if (changeMetaType == Messages.Message_Variable)
            {
                BaseResponse<MeasureProperties> retrieved = await _httpService.GetResponse<MeasureProperties>($"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(appId)}/measure/{objectId}/{connectionId}");
                if (retrieved.IsSuccessful)
                {
                    validation.CurrentActualValue = retrieved.Data?.Measure.Def;
                }
                else
                {
                    validation.Error = Messages.Message_ErrorRetrievingObject + retrieved.Message;
                }
                continue;
            }

            // The generic object is fetched at most once per call and reused for later properties.
            // After a failed fetch jObj stays null, so the next property tries again.
            if (jObj == null)
            {
                BaseResponse<string> retrieved = await _httpService.Get<BaseResponse<string>>($"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(appId)}/genericobject/{objectId}/{connectionId}");
                if (retrieved.IsSuccessful)
                {
                    jObj = JObject.Parse(retrieved.Data);
                }
                else
                {
                    validation.Error = Messages.Message_ErrorRetrievingObject + retrieved.Message;
                    continue;
                }
            }

            // The patch path is turned into a JSON path. A path missing from the object leaves
            // CurrentActualValue null rather than throwing.
            validation.CurrentActualValue = jObj.SelectToken(PatchHelper.ToJsonPath(validation.Path))?.Value<object>()?.ToString();


        }
    }

    /// <summary>
    /// A Destroy is valid only if the measure exists now; a Copy is valid only if the lookup fails.
    /// Other change types leave the state fields untouched. The lookup uses measureChange.ObjectId.
    /// </summary>
    private async Task ValidateState(ProposedMeasureChange measureChange, string connectionId, CancellationToken token = default)
    {
        connectionId ??= _applicationStateService.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;

        BaseResponse<MeasureProperties> response = await _httpService.GetResponse<MeasureProperties>($"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(measureChange.AppId)}/measure/{measureChange.ObjectId}/{connectionId}");

        if (measureChange.ChangeType == ProposedMeasureChange.MeasureChangeType.Destroy)
        {
            if (response.IsSuccessful)
            {
                measureChange.StateIsValid = true; // Measure already exists
            }
            else
            {
                measureChange.StateIsValid = false;
                measureChange.StateValidationMessage = Messages.Message_MeasureCannotBeFoundValidation;
            }
        }
        else if (measureChange.ChangeType == ProposedMeasureChange.MeasureChangeType.Copy)
        {
            if (response.IsSuccessful)
            {
                measureChange.StateIsValid = false;
                measureChange.StateValidationMessage = Messages.Message_MeasureCannotBeDestroyedValidation;

            }
            else
            {
                measureChange.StateIsValid = true;
            }
        }
    }

    /// <summary>
    /// Same rule as for measures, using the dimension route: Destroy needs the dimension to exist,
    /// Copy needs the lookup to fail.
    /// </summary>
    private async Task ValidateState(ProposedDimensionChange dimensionChange, string? connectionId = null, CancellationToken token = default)
    {
        connectionId ??= _applicationStateService.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;

        BaseResponse<DimensionProperties> response = await _httpService.GetResponse<DimensionProperties>($"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(dimensionChange.AppId)}/dimension/{dimensionChange.ObjectId}/{connectionId}");

        if (dimensionChange.ChangeType == ProposedDimensionChange.DimensionChangeType.Destroy)
        {
            if (response.IsSuccessful)
            {
                dimensionChange.StateIsValid = true; // Dimension already exists
            }
            else
            {
                dimensionChange.StateIsValid = false;
                dimensionChange.StateValidationMessage = Messages.Message_DimensionCannotBeFoundValidation;
            }
        }
        else if (dimensionChange.ChangeType == ProposedDimensionChange.DimensionChangeType.Copy)
        {
            if (response.IsSuccessful)
            {
                dimensionChange.StateIsValid = false;
                dimensionChange.StateValidationMessage = Messages.Message_DimensionCannotBeDestroyedValidation;
            }
            else
            {
                dimensionChange.StateIsValid = true;
            }
        }
    }

    /// <summary>
    /// Marks each selected measure valid when its library id resolves in the app. A view of the
    /// wrong meta type throws ArgumentException, and items checked before it keep their updated
    /// state.
    /// </summary>
    public async Task ValidateState(IEnumerable<SelectedExpressionView> validations, string collectorId, string? connectionId = null)
    {
        connectionId ??= _applicationStateService.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;

        CollectorViewModel collector = await _analysisService.GetCollector(collectorId);

        foreach (SelectedExpressionView measure in validations)
        {

            if (measure.MetaId.Type != ExpressionViewModel.GetMetaId.Type)
            {
                throw new ArgumentException($"{nameof(FlagApplyService)}.{nameof(ValidateState)} {Messages.Message_IncorrectMeasureState}");
            }

            BaseResponse<MeasureProperties> response = await _httpService.GetResponse<MeasureProperties>($"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(collector.AppId)}/measure/{measure.LibraryId}/{connectionId}");
            if (response.IsSuccessful)
            {
                measure.StateIsValid = true; // Measure already exists
            }
            else
            {
                measure.StateIsValid = false;
                measure.StateValidationMessage = Messages.Message_MeasureCannotBeFoundValidation;
            }
        }
    }

    /// <summary>
    /// Dimension counterpart of the measure check. Each entry must carry the dimension meta type,
    /// and its library id is looked up through the dimension route.
    /// </summary>
    public async Task ValidateState(IEnumerable<SelectedDimensionView> validations, string collectorId, string? connectionId = null)
    {
        connectionId ??= _applicationStateService.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;

        CollectorViewModel collector = await _analysisService.GetCollector(collectorId);

        foreach (SelectedDimensionView dimension in validations)
        {

            if (dimension.MetaId.Type != DimensionViewModel.GetMetaId.Type)
            {
                throw new ArgumentException($"{nameof(FlagApplyService)}.{nameof(ValidateState)} {Messages.Message_IncorrectDimensionState}");
            }

            BaseResponse<MeasureProperties> response = await _httpService.GetResponse<MeasureProperties>($"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(collector.AppId)}/dimension/{dimension.LibraryId}/{connectionId}");
            if (response.IsSuccessful)
            {
                dimension.StateIsValid = true; // Dimension already exists
            }
            else
            {
                dimension.StateIsValid = false;
                dimension.StateValidationMessage = Messages.Message_DimensionCannotBeFoundValidation;
            }
        }
    }

    /// <summary>
    /// Applies changes one at a time in the given order and yields each ChangeResult as soon as it
    /// is made, failures included. A failed change with MustSucceed set is still yielded, then the
    /// loop stops. Copy posts properties, Destroy fetches then deletes, and an object change sends
    /// one PATCH. Change types without a case produce no result.
    /// </summary>
    public async IAsyncEnumerable<ChangeResult> ApplyChangesAsync(IEnumerable<IProposedChange> changes, bool isUndo = false)
    {
        // Dereferences ApplicationState.User directly; the start line records the user and whether
        // this is an apply or an undo run.
        _logger.LogInformation($"{_applicationStateService.ApplicationState.User.Name} {Messages.Message_SetsApplyInProgress} {(isUndo ? Messages.Message_UndoLower : Messages.Message_ApplyLower)} {Messages.Message_ChangeSet}");

        ChangeResult? item = null;
        // Shared across the switch cases because break inside a case leaves only the switch; the
        // loop reads it at the end of each pass.
        bool shouldExit = false; // true when a change that must succeed has failed

        foreach (IProposedChange change in changes)
        {
            switch (change)
            {
                case ProposedMeasureChange measureChange:
                {
                    // The connection id is read again for every change, so a change of active
                    // connection takes effect during a run.
                    string? connectionId = _applicationStateService.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;

                    if (measureChange.ChangeType == ProposedMeasureChange.MeasureChangeType.Copy)
                    {
                        // In an undo run the route gets ApiDefaults.PostfixUndoNoPropertyUpdate
                        // appended.
                        string propertiesUri = $"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(measureChange.AppId)}/measure/{connectionId}{(isUndo ? ApiDefaults.PostfixUndoNoPropertyUpdate : string.Empty)}";
                        HttpResponseMessage response = await _httpService.PostHttpResponse(propertiesUri, measureChange.MeasureProperties);
                        string responseStr = string.Empty;
                        if (!response.IsSuccessStatusCode)
                        {
                            // On failure the result records the reason phrase and the body; on
                            // success ErrorMessage stays empty.
                            shouldExit = measureChange.MustSucceed;
                            string errorContent = await response.Content.ReadAsStringAsync();
                            responseStr = $"{response.ReasonPhrase}{Messages.Message_Colon}{errorContent}";
                        }

                        item = new ChangeResult(measureChange) { ErrorMessage = responseStr, User = _applicationStateService.ApplicationState.User.Name };
                        _logger.LogInformation(item.ToAuditString());
                        yield return item;
                        // This break only leaves the switch; the check at the end of the loop
                        // performs the actual stop.
                        if (shouldExit)
                        {
                            break;
                        }
                        // A 200 ms pause follows each Copy or Destroy that does not stop the run;
                        // object patches have no pause.
                        await Task.Delay(200);
                    }
                    else if (measureChange.ChangeType == ProposedMeasureChange.MeasureChangeType.Destroy)
                    {
                        // Fetching first captures the measure's full properties on the change, so
                        // the ChangeResult holds what was deleted. The DELETE uses the same URI.
                        try
                        {
                            string viewPropertiesUri = $"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(measureChange.AppId)}/measure/{measureChange.ObjectId}/{connectionId}";
                            BaseResponse<MeasureProperties> viewResponse = await _httpService.GetResponse<MeasureProperties>(viewPropertiesUri);

                            if (viewResponse.IsSuccessful)
                            {
                                measureChange.MeasureProperties = viewResponse.Data;

                                HttpResponseMessage response = await _httpService.DeleteHttpResponse(viewPropertiesUri);
                                item = new ChangeResult(measureChange)
                                {
                                    ErrorMessage = response.IsSuccessStatusCode ? string.Empty : $"{Messages.Message_ErrorRemovingMeasure1}{measureChange.ObjectId}{Messages.Message_ErrorRemovingMeasure2}{response.ReasonPhrase}",
                                    User = _applicationStateService.ApplicationState.User.Name
                                };

                                _logger.LogInformation(item.ToAuditString());
                            }
                            else
                            {
                                item = new ChangeResult(measureChange)
                                {
                                    ErrorMessage = $"{Messages.Message_ErrorRemovingMeasure1}{measureChange.ObjectId}{Messages.Message_ErrorRemovingMeasure2}{viewResponse.Message}",
                                    User = _applicationStateService.ApplicationState.User.Name
                                };

                                _logger.LogInformation(item.ToAuditString());
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception during fetch or delete becomes a failed result instead
                            // of ending the stream.
                            item = new ChangeResult(measureChange)
                            {
                                ErrorMessage = ex.Message,
                                User = _applicationStateService.ApplicationState.User.Name
                            };
                            _logger.LogInformation(item.ToAuditString());
                        }
                        // Failure here is judged by the result's IsSuccessful, which covers the
                        // fetch, delete and exception paths alike.
                        shouldExit = !item.IsSuccessful && measureChange.MustSucceed;
                        yield return item;
                        if (shouldExit)
                        {
                            break;
                        }
                        await Task.Delay(200);
                    }
                    else
                    {
                        // A change type other than Copy or Destroy throws and ends enumeration for
                        // the caller.
                        throw new InvalidOperationException($"{Messages.Message_UnexpectedChangeType} {measureChange.ChangeType}");
                    }

                    break;
                }

                // Follows the measure case step for step, using the dimension routes and dimension
                // properties.
                case ProposedDimensionChange dimensionChange:
                {

                    string? connectionId = _applicationStateService.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;

                    if (dimensionChange.ChangeType == ProposedDimensionChange.DimensionChangeType.Copy)
                    {
                        string propertiesUri = $"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(dimensionChange.AppId)}/dimension/{connectionId}{(isUndo ? ApiDefaults.PostfixUndoNoPropertyUpdate : string.Empty)}";
                        HttpResponseMessage response = await _httpService.PostHttpResponse(propertiesUri, dimensionChange.DimensionProperties);
                        string responseStr = string.Empty;
                        if (!response.IsSuccessStatusCode)
                        {
                            // A failed dimension post stops the run only when MustSucceed is set.
                            shouldExit = dimensionChange.MustSucceed;
                            string errorContent = await response.Content.ReadAsStringAsync();
                            responseStr = $"{response.ReasonPhrase}{Messages.Message_Colon}{errorContent}";
                        }

                        item = new ChangeResult(dimensionChange) { ErrorMessage = responseStr, User = _applicationStateService.ApplicationState.User.Name };
                        _logger.LogInformation(item.ToAuditString());
                        yield return item;
                        if (shouldExit)
                        {
                            break;
                        }
                        await Task.Delay(200);
                    }
                    else if (dimensionChange.ChangeType == ProposedDimensionChange.DimensionChangeType.Destroy)
                    {
                        try
                        {
                            string viewPropertiesUri =
                                $"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(dimensionChange.AppId)}/dimension/{dimensionChange.ObjectId}/{connectionId}";
                            BaseResponse<DimensionProperties> viewResponse =
                                await _httpService.GetResponse<DimensionProperties>(viewPropertiesUri);

                            if (viewResponse.IsSuccessful)
                            {
                                // Stores the fetched properties before deleting, as in the measure
                                // case, so the result records the removed dimension.
                                dimensionChange.DimensionProperties = viewResponse.Data;

                                HttpResponseMessage response = await _httpService.DeleteHttpResponse(viewPropertiesUri);
                                item = new ChangeResult(dimensionChange)
                                {
                                    ErrorMessage = response.IsSuccessStatusCode ? string.Empty : $"{Messages.Message_ErrorRemovingDimension1}{dimensionChange.ObjectId}{Messages.Message_ErrorRemovingDimension2}{response.ReasonPhrase}",
                                    User = _applicationStateService.ApplicationState.User.Name
                                };
                                _logger.LogInformation(item.ToAuditString());
                            }
                            else
                            {
                                item = new ChangeResult(dimensionChange)
                                {
                                    ErrorMessage = $"{Messages.Message_ErrorRemovingDimension1}{dimensionChange.ObjectId}{Messages.Message_ErrorRemovingDimension2}{viewResponse.Message}",
                                    User = _applicationStateService.ApplicationState.User.Name
                                };
                                _logger.LogInformation(item.ToAuditString());
                            }
                        }
                        catch (Exception ex)
                        {
                            item = new ChangeResult(dimensionChange)
                            {
                                ErrorMessage = ex.Message,
                                User = _applicationStateService.ApplicationState.User.Name
                            };
                            _logger.LogInformation(item.ToAuditString());
                        }
                        // Set from the result, so a dimension that could not be fetched counts as
                        // a failure in the same way as a failed delete.
                        shouldExit = !item.IsSuccessful && dimensionChange.MustSucceed;
                        yield return item;
                        if (shouldExit)
                        {
                            break;
                        }
                        await Task.Delay(200);
                    }
                    else
                    {
                        throw new InvalidOperationException($"{Messages.Message_UnexpectedChangeType} {dimensionChange.ChangeType}");
                    }

                    break;
                }
                case ProposedObjectChange objChange:

                {
                    string? connectionId = _applicationStateService.ApplicationState?.User?.ActiveConnectionId ?? string.Empty;

                    // All property patches for one object go in a single PATCH request, so they
                    // succeed or fail together as one ChangeResult.
                    NxPatch[] patches = [.. objChange.PropertyChanges.Select(c => c.Patch)];

                    string propertiesUri = $"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(objChange.AppId)}/genericobject/{objChange.ObjectId}/{connectionId}";
                    // Variable-type changes are sent to the measure route instead of the generic
                    // object route.
                    if (objChange.ChangeMetaType == Messages.Message_Variable)
                    {
                        propertiesUri = $"{ApiDefaults.Route}/session/{HttpUtility.UrlEncode(objChange.AppId)}/measure/{objChange.ObjectId}/{connectionId}";
                    }
                    HttpResponseMessage response = await _httpService.Patch(propertiesUri, patches);
                    string responseStr = string.Empty;
                    if (!response.IsSuccessStatusCode)
                    {
                        // A failed patch stops the run only when MustSucceed is set; the result is
                        // yielded first.
                        shouldExit = objChange.MustSucceed;
                        string errorContent = await response.Content.ReadAsStringAsync();
                        responseStr = $"{response.ReasonPhrase}{Messages.Message_Colon}{errorContent}";
                    }

                    item = new ChangeResult(objChange) { ErrorMessage = responseStr, User = _applicationStateService.ApplicationState.User.Name };
                    _logger.LogInformation(item.ToAuditString());
                    yield return item;

                    break;
                }
            }

            // The only place the loop ends early, after a MustSucceed failure recorded in any case
            // above.
            if (shouldExit)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Loads each id of the flag's cohort as an ExpressionViewModel, one request per id, in the
    /// order GetFlagCohort returns them. No entry is marked Selected here; callers choose the
    /// target.
    /// </summary>
    public async Task<List<SelectedExpressionView>> GetMeasureCohort(AnalysisFlagViewModel flag, string collectorId)
    {
        List<SelectedExpressionView> measures = [];
        foreach(int id in  await _analysisService.GetFlagCohort(collectorId, flag.Id))
        {
            ExpressionViewModel adHocMeasure = await _analysisService.GetViewSingle<ExpressionViewModel>(collectorId, id);
            measures.Add(new SelectedExpressionView(adHocMeasure));
        }
        return measures;
    }

    /// <summary>
    /// Dimension counterpart: each cohort id is loaded as a DimensionViewModel and wrapped
    /// unselected, in cohort order.
    /// </summary>
    public async Task<List<SelectedDimensionView>> GetDimensionCohort(AnalysisFlagViewModel flag, string collectorId)
    {
        List<SelectedDimensionView> dimensions = [];
        foreach (int id in await _analysisService.GetFlagCohort(collectorId, flag.Id))
        {
            DimensionViewModel adHocDimension = await _analysisService.GetViewSingle<DimensionViewModel>(collectorId, id);
            dimensions.Add(new SelectedDimensionView(adHocDimension));
        }
        return dimensions;
    }
}

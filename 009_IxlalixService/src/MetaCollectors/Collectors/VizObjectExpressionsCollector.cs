/*
 * Collects every expression found in the properties of a list of Qlik visualisation objects,
 * expands each one and checks it against the app, and returns the results with any errors instead
 * of throwing them. CollectAsync reads objects whose sheet has no actions in throttled parallel
 * batches. For the objects that remain, it applies each sheet's actions in turn, collects that
 * sheet's objects, and undoes the actions once at the end. Collect parses one object's properties
 * into JSON and searches them with fixed JSONPath patterns. FindTokenResults filters the tokens
 * those patterns find, and ProcessTokenForCheckedExpression turns each token into one result
 * entry. Only OperationCanceledException leaves CollectAsync; other failures become CollectorError
 * entries.
 */
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qlik.Engine;
using Ixlalix.Service.MetaCollectors.SheetActions;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.MetaCollectors.Collectors;

/// <summary>
/// Stateless collector: all shared state lives in locals passed between its methods, so concurrent
/// calls do not interfere.
/// </summary>
public static class VizObjectExpressionsCollector {
  public static async Task<(IEnumerable<VizObjectExpressionMeta> result, IEnumerable<CollectorError> errors)> CollectAsync(
    IAppWrapper appWrapper,
    IEnumerable<string> mergedObjectList,
    IEnumerable<ActionMeta> sheetActions,
    string globalBookmarkId,
    IEnumerable<SheetObjectMeta> sheetObjects,
    bool includeDisabledProperties,
    int degreeOfParallelism,
    CancellationToken ct) {
    // Concurrent bags are needed because the throttled tasks below add results and errors from
    // several threads at once.
    var resultExpressions = new ConcurrentBag<VizObjectExpressionMeta>();
    var resultErrors = new ConcurrentBag<CollectorError>();

    // Validate input
    List<string> objectList;
    try {
      // A null object list is treated as empty, and an empty list returns straight away with no
      // results and no errors.
      objectList = (mergedObjectList ?? []).ToList();
      if (objectList.Count == 0) {
        return (resultExpressions, resultErrors);
      }
    } catch (Exception ex) {
      resultErrors.Add(ErrorCollector.CollectError("COLLECTOR", $"Failed to validate object list: {ex.Message}", ex, "VizObjectExpressionsCollector"));
      return (resultExpressions, resultErrors);
    }

    // Prepare action executor for per-sheet applying
    var actionExecutor = new SheetActionExecutor(sheetActions, globalBookmarkId);

    // Build object to sheet ID mapping for action-enabled objects
    var objectToSheetMap = (sheetObjects ?? [])
      .Where(so => !string.IsNullOrEmpty(so.SheetId) && !string.IsNullOrEmpty(so.ObjectId))
      .GroupBy(so => so.ObjectId)
      .ToDictionary(g => g.Key, g => g.First().SheetId);

    var objectsWithActions = new List<string>();
    var objectsWithoutActions = new List<string>();

    // Partition objects into those with and without actions
    foreach (var objectId in objectList) {
      // An object goes to the action group only if it has a known sheet and that sheet has
      // actions; objects without a sheet entry are collected without actions.
      if (objectToSheetMap.TryGetValue(objectId, out var sheetId) && actionExecutor.HasActionsForSheet(sheetId)) {
        objectsWithActions.Add(objectId);
      }
      else {
        objectsWithoutActions.Add(objectId);
      }
    }

    // First, collect properties for objects WITHOUT actions (regular parallel)
    try {
      ct.ThrowIfCancellationRequested();

      // Math.Max keeps at least one slot, so a degree of 0 or less still runs the objects one at a
      // time.
      using var throttler = new SemaphoreSlim(Math.Max(1, degreeOfParallelism));

      var tasks = objectsWithoutActions.Select(async objectId => {
        await throttler.WaitAsync(ct).ConfigureAwait(false);
        ct.ThrowIfCancellationRequested();
        try {
          // A failure for one object is logged against that object and does not stop the other
          // tasks.
          var (expressions, errors) = await Collect(appWrapper, objectId, includeDisabledProperties);
          resultExpressions.AddRange(expressions);
          resultErrors.AddRange(errors);
        } catch (Exception ex) {
          resultErrors.Add(ErrorCollector.CollectError(objectId, $"Error collecting expressions for {objectId}: {ex.Message}", ex, "VizObjectExpressionsCollector"));
        } finally {
          throttler.Release();
        }
      });

      await Task.WhenAll(tasks).ConfigureAwait(false);
    } catch (OperationCanceledException) {
      // Cancellation is rethrown so the caller sees it, while every other failure is only
      // recorded.
      throw;
    } catch (Exception ex) {
      resultErrors.Add(ErrorCollector.CollectError("COLLECTOR", $"Failed during parallel collection (no actions): {ex.Message}", ex, "VizObjectExpressionsCollector"));
    }

    // Then, process objects WITH actions grouped by sheet
    if (objectsWithActions.Any()) {
      try {
        var app = await appWrapper.GetAppAsync(false).ConfigureAwait(false);

        // Group by sheet ID
        var objectsBySheet = objectsWithActions
          .GroupBy(id => objectToSheetMap[id])
          .ToList();

        // Sheets are processed one after another, so each sheet's objects are read after its own
        // actions are applied and before the next sheet's actions are.
        foreach (var sheetGroup in objectsBySheet) {
          ct.ThrowIfCancellationRequested();

          // Apply the actions of this sheet
          var actionErrors = await actionExecutor.ApplyForSheetAsync(sheetGroup.Key, app);
          resultErrors.AddRange(actionErrors);

          // Now collect expressions in parallel for all objects on this sheet
          using var throttler = new SemaphoreSlim(Math.Max(1, degreeOfParallelism));

          var tasks = sheetGroup.Select(async objectId => {
            await throttler.WaitAsync(ct).ConfigureAwait(false);
            ct.ThrowIfCancellationRequested();
            try {
              var (expressions, errors) = await Collect(appWrapper, objectId, includeDisabledProperties);
              resultExpressions.AddRange(expressions);
              resultErrors.AddRange(errors);
            } catch (Exception ex) {
              resultErrors.Add(ErrorCollector.CollectError(objectId, $"Error collecting expressions for {objectId}: {ex.Message}", ex, "VizObjectExpressionsCollector"));
            } finally {
              throttler.Release();
            }
          });

          await Task.WhenAll(tasks).ConfigureAwait(false);
        }

        // Finally, undo current actions
        var actionUndoErrors = await actionExecutor.UndoCurrentActionsAsync(app);
        resultErrors.AddRange(actionUndoErrors);
      } catch (OperationCanceledException) {
        throw;
      } catch (Exception ex) {
        resultErrors.Add(ErrorCollector.CollectError("COLLECTOR", $"Failed during action-based collection: {ex.Message}", ex, "VizObjectExpressionsCollector"));
      }
    }

    return (resultExpressions.AsEnumerable(), resultErrors.AsEnumerable());
  }

  /// <summary>
  /// When the object extends another, the expressions come from the base object's properties. A
  /// failure to load those properties returns empty lists with no error recorded.
  /// </summary>
  public static async Task<(IEnumerable<VizObjectExpressionMeta> result, List<CollectorError> errors)> Collect(IAppWrapper appWrapper, string objectId, bool includeDisabledProperties)
  {
    List<VizObjectExpressionMeta> expressions = [];
    List<CollectorError> errors = [];

    var properties = await appWrapper.GetGenericObjectProperties(objectId);

    if (properties.ExtendsId is not null) {
      try {
        properties = await appWrapper.GetGenericObjectProperties(properties.ExtendsId);
      } catch (Exception) {
        return (expressions, errors);
      }
    } //properties of base object (the one that extends)

    // Measure titles read here are passed to every expression check for this object.
    var objJson = JObject.Parse(properties.PrintStructure(Formatting.None));

    // Create master expression source for measure label checking
    List<string> measureLabels = objJson.SelectTokens("$.qHyperCube.qMeasureInfo[*].qFallbackTitle").Select(m => m.Value<string>()).ToList();

    // Search for all possible fields with expressions
    HashSet<JToken> results = new(new JTokenEqualityComparer());

    string[] jSearchPaths = [
      // Measures search
      "$..qDef.qDef",
      "$..qDef.qValueExpression.qExpr",
      "$..measureList[*].qDef.qDef",
      "$..measures[*].qDef.qDef",

      // Dimensions search
      "$.qHyperCube.qDimensionInfo[*].qGroupFieldDefs[*]",
      "$..qDef.qGroupingMode",
      "$..conditionalSortOrder[*].qExpression.qExpr",
      "$..maxNumberCycles",

      // Extrafields search (special fields with expression)
      "$.qHyperCube.qTitleExpressions[*].qExpr", //chart title expression
      "$..keyExpression.qDef.qDef", //chart hypercube key expression
      "$.markerExpressions[*].qExpr", //map chart marker expressions
    ];

    foreach (var path in jSearchPaths) {
      await FindTokenResults(objJson, results, path, includeDisabledProperties, errors, objectId);
    }

    // A container token (an object or an array) produces one entry for each direct child value; a
    // plain value produces a single entry.
    foreach (var result in results) {
      // process expressions
      if (result.HasValues)
      {
        foreach (var expr in result.Values())
        {
          var (vizObj, tokenErrors) = await ProcessTokenForCheckedExpression(appWrapper, expr, objectId, measureLabels);
          expressions.Add(vizObj);
          errors.AddRange(tokenErrors);
        }
      }
      else
      {
        var (vizObj, tokenErrors) = await ProcessTokenForCheckedExpression(appWrapper, result, objectId, measureLabels);
        expressions.Add(vizObj);
        errors.AddRange(tokenErrors);
      }
    }

    return (expressions, errors);
  }


  /// <summary>
  /// Builds one result entry per token and never throws; any failure is stored in the entry's Error
  /// field and also returned as a CollectorError.
  /// </summary>
  private static async Task<(VizObjectExpressionMeta result, IEnumerable<CollectorError> errors)> ProcessTokenForCheckedExpression(IAppWrapper appWrapper, JToken token, string objectId, List<string> measureLabels)
  {
    var vizObj = new VizObjectExpressionMeta{ObjectId = objectId};
    List<CollectorError> errors = [];
    try {
      // Extract property path
      JToken? parentToken = token.Parent?.Type == JTokenType.Property ? token.Parent : token.Parent?.Parent;
      var isLibItem = ((JProperty)parentToken).Name == "qLibraryId";
      vizObj.LibraryId = isLibItem
        ? token.ToString()
        : string.Empty;
      vizObj.FullPropertyPath = token.Path;
      // Index brackets are removed so equal properties group together; for example,
      // qHyperCube.qMeasureInfo[0].qDef.qDef becomes qHyperCube.qMeasureInfo.qDef.qDef.
      vizObj.PropertyPath = PathCorrectIndexes(token.Path);
      // just for user info where in qProp the expression stands
      vizObj.PropertyIsDisabled = PropertyIsDisabled(token.Path);

      // Extract definition of expression
      var definition = isLibItem
        ? string.Empty
        : token.ToString();
      vizObj.Def = definition;

      // Title expressions skip expansion and checking; their label comes from the array index, so
      // qHyperCube.qTitleExpressions[1].qExpr gets the label "02".
      if (vizObj.PropertyPath == "qHyperCube.qTitleExpressions.qExpr") // Special case - chart title expression
      {
        vizObj.DefExpanded = definition;
        vizObj.CheckResult = string.Empty;
        vizObj.Label = ExtractLabelFromPath(token.Path);
        return (vizObj, errors);
      }

      // Execute object expression
      vizObj.DefExpanded = ( await appWrapper.ExpandExpressionAsync(vizObj.Def).WaitAsync(TimeSpan.FromSeconds(90)));

      // For grouping-mode properties, the fixed selection text is appended to the expanded
      // definition before it is checked.
      string expression = vizObj.PropertyPath.EndsWith("qGroupingMode")
        ? vizObj.DefExpanded + " if (GetSelectedCount([$(vFieldInput)]) > 1, 2,1)" // add selection logic
        : vizObj.DefExpanded;
      // Library items carry no definition of their own, so they are not checked and get an empty
      // CheckResult.
      vizObj.CheckResult =
        !isLibItem
          ? await QlikAppUtility.CheckExpression(appWrapper, expression, measureLabels,
            TimeSpan.FromSeconds(60))
          : string.Empty;

      // Extract label
      vizObj.Label = token.Parent?.Parent?.SelectToken("qfallbackTitle")?.ToString() ??
                     token.Parent?.Parent?.SelectToken("qLabel")?.ToString() ??  string.Empty;
    } catch (Exception ex) {
      var errorMessage = $"Error processing token {token}: {ex.Message}";
      errors.Add(ErrorCollector.CollectError(vizObj, errorMessage, ex, "ProcessTokenForCheckedExpression"));
      vizObj.Error = errorMessage;
    }

    return (vizObj, errors);
  }

  /// <summary>
  /// Adds to results the tokens that match one JSONPath pattern and pass its filters. Errors are
  /// caught per token and per path, so one bad token or pattern does not hide the others.
  /// </summary>
  private static async Task FindTokenResults(JObject objJson, HashSet<JToken> results, string path, bool includeDisabledProperties, List<CollectorError> errors, string objectId)
  {
    try
    {
      var searchResult = objJson.SelectTokens(path);

      foreach (var token in searchResult)
      {
        try
        {
          if (token.Path.Contains("qStringExpression"))
          {
            // The last three path segments are dropped to reach an ancestor object; for example,
            // a.b.c.d.e becomes a.b.
            var parent = token.Path.Split('.'); //qdimension level
            var parentObjJson = objJson.SelectToken(string.Join(".", parent.Take(parent.Count() - 3))) as JObject;

            var tokenPathType = parentObjJson.SelectToken("qNumberPresentations");
            if (tokenPathType != null && tokenPathType.Value<bool>())
              continue;

            var groupingFields = parentObjJson.SelectTokens("$..qGroupFieldDefs");
            // All() is true on an empty sequence, so the token is also skipped when no
            // qGroupFieldDefs token exists under that ancestor.
            if (groupingFields != null && groupingFields.All(x => x.Value<int>() != 1))
              continue;
          }

          // Apply filtering logic
          if (!includeDisabledProperties && PropertyIsDisabled(token.Path))
            continue;

          // Tokens whose path matches any of these patterns are never added; this includes
          // anything inside static qsml content.
          if (token.Path.StartsWith("$.layout.qHyperCube.qPivotDataPages[*].qData[*].qValues[*].qExpr") ||
              token.Path.StartsWith("$.layout.qHyperCube.qData[*].qValues[*].qExpr") ||
              token.Path.Contains("qStaticContent.qContent.qsml") ||
              token.Path.StartsWith("$.qOtherTotalSpec"))
            continue;

          results.Add(token);
        }
        catch (Exception ex)
        {
          errors.Add(ErrorCollector.CollectError(objectId, $"Error processing token {token}: {ex.Message}", ex, "FindTokenResults"));
        }
      }
    }
    catch (Exception ex)
    {
      errors.Add(ErrorCollector.CollectError(objectId, $"Error finding results for path {path}: {ex.Message}", ex, "FindTokenResults"));
    }
  }

  private static string PathCorrectIndexes(string inputString)
  {
    // The regex timeout limits how long one replacement can run on an unusually long path.
    var regex = new Regex(@"\[\d+\]", RegexOptions.None, TimeSpan.FromSeconds(10));
    return regex.Replace(inputString, string.Empty);
  }

  /// <summary>
  /// JToken.Path has no leading "$", so this matches top-level marker expressions and chart title
  /// expressions by prefix with ordinal comparison.
  /// </summary>
  private static bool PropertyIsDisabled(string tokenPath) => tokenPath.StartsWith("markerExpressions", StringComparison.Ordinal) || tokenPath.StartsWith("qHyperCube.qTitleExpressions", StringComparison.Ordinal);

  /// <summary>
  /// Turns the last array index in a path that is followed by more text into a one-based label with
  /// a leading zero; index 0 gives "01" and index 9 gives "010".
  /// </summary>
  private static string ExtractLabelFromPath(string path)
  {
    // Extract numeric value from path
    GroupCollection groups = Regex.Match(path, @"^.+\[(\d+)\].+$", RegexOptions.None, TimeSpan.FromSeconds(10)).Groups;
    // When the pattern does not match, there is no usable index group and the label falls back to
    // "0".
    if (groups.Count <= 1)
    {
      return "0";
    }

    if (!int.TryParse(groups[1].Value, out var number))
    {
      return "0"; // Handle parsing failure
    }

    return $"0{number + 1}";
  }
}

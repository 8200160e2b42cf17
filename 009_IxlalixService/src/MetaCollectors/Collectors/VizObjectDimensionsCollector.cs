/*
 * Gathers dimension metadata for a set of visualization objects and for the library object "DM01",
 * and returns the results together with the errors it collected, without throwing for ordinary
 * failures. CollectAsync fans out over object ids under a semaphore and calls Collect for each
 * one. Collect loads an object's properties, or those of the object it extends, parses them to
 * JSON, selects candidate tokens, filters them and turns each into a VizObjectDimensionMeta.
 * Shared state is limited to the two concurrent bags in CollectAsync. Library dimensions are read
 * only after every per-object task has finished.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixlalix.Service.Exceptions;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.MetaCollectors.Collectors;

public static class VizObjectDimensionsCollector
{
    /// <summary>
    /// Matched as substrings anywhere in a token path by ShouldIncludeToken, so any path containing
    /// "title", such as "subtitle", is excluded.
    /// </summary>
    private static readonly string[] NonDimensionChartProperties =
    [
        "title", "subtitle", "footnote"
    ];

    public static async Task<(IEnumerable<VizObjectDimensionMeta> Dimensions, IEnumerable<CollectorError> Errors)> CollectAsync(
        IAppWrapper appWrapper,
        IEnumerable<string> mergedObjectList,
        TimeSpan timeout,
        int degreeOfParallelism,
        bool includeDisabledProperties,
        CancellationToken ct)
    {
        var resultDimensions = new ConcurrentBag<VizObjectDimensionMeta>();
        var resultErrors = new ConcurrentBag<CollectorError>();

        // A null list is treated as empty. On empty input the method returns at once, so library
        // dimensions are not collected either.
        var objectIds = (mergedObjectList ?? Enumerable.Empty<string>()).ToList();
        if (objectIds.Count <= 0)
        {
            return (resultDimensions, resultErrors);
        }

        try
        {
            ct.ThrowIfCancellationRequested();

            // The slot count is clamped to at least 1, so a degreeOfParallelism of 0 or a negative
            // value still runs objects one at a time.
            using var throttler = new SemaphoreSlim(Math.Max(1, degreeOfParallelism));
            var tasks = objectIds.Select(async objectId =>
            {
                // Cancellation is checked again after the slot is acquired, so no further object
                // work starts once the token is cancelled.
                await throttler.WaitAsync(ct).ConfigureAwait(false);
                ct.ThrowIfCancellationRequested();

                try
                {
                    var (dims, errs) = await Collect(appWrapper, objectId, includeDisabledProperties, timeout, ct);
                    resultDimensions.AddRange(dims);
                    resultErrors.AddRange(errs);
                }
                catch (Exception ex)
                {
                    // Any failure for one object becomes an error entry tagged with that object
                    // id. The remaining objects continue to be processed.
                    resultErrors.Add(ErrorCollector.CollectError(objectId, $"Collect dimensions for {objectId}: {ex.Message}", ex, "VizObjectDimensionsCollector.CollectAsync"));
                }
                finally
                {
                    // Releasing in finally frees the slot on both the success and failure paths,
                    // so waiting tasks can proceed.
                    throttler.Release();
                }
            });

            await Task.WhenAll(tasks).ConfigureAwait(false);

            // After collecting from properties, also collect library dimensions
            var (libDims, libErrors) = await CollectLibraryDimensionsAsync(appWrapper, ct).ConfigureAwait(false);
            resultDimensions.AddRange(libDims);
            resultErrors.AddRange(libErrors);
        }
        catch (OperationCanceledException)
        {
            // Cancellation is propagated to the caller rather than recorded as an error.
            // Everything else is turned into a single CollectorError.
            throw;
        }
        catch (Exception ex)
        {
            resultErrors.Add(ErrorCollector.CollectError("CollectAsync", $"Error collecting dimensions: {ex.Message}", ex, "VizObjectDimensionsCollector.CollectAsync"));
        }

        return (resultDimensions, resultErrors);
    }

    public static async Task<(IEnumerable<VizObjectDimensionMeta> Dimensions, IEnumerable<CollectorError> Errors)> Collect(
        IAppWrapper appWrapper, 
        string objectId, 
        bool includeDisabledProperties,
        TimeSpan timeout, 
        CancellationToken ct)
    {
        var items = new List<VizObjectDimensionMeta>();
        var errors = new List<CollectorError>();

        try
        {
            // Only this first fetch is bounded by the timeout and the cancellation token.
            var properties = await appWrapper.GetGenericObjectProperties(objectId).WaitAsync(timeout, ct);

            if (properties.ExtendsId != null)
            {
                try
                {
                    // For an object that extends another, the extended object's properties replace
                    // the original ones. If this fetch throws something other than
                    // GenericObjectException, the original properties are kept and processing
                    // continues.
                    properties = await appWrapper.GetGenericObjectProperties(properties.ExtendsId);
                }
                catch (Exception e)
                {
                    // A GenericObjectException here ends the object with no items and no errors.
                    if (e is GenericObjectException)
                    {
                        // Extension field was Private
                        return (items, errors);
                    }
                    else
                    {
                        ErrorCollector.CollectError("GetGenericObjectProperties", $"getProperties for extended object {properties.ExtendsId} from {objectId}", e);
                    }
                }
            }

            var propertiesObject = JObject.Parse(properties.PrintStructure(Formatting.None));

            // The object counts as an analysis object only when showTitles is literally true and a
            // "visualization" key exists. This decides whether "buttons" tokens are dropped.
            var isAnalysisObject = propertiesObject.SelectToken("showTitles")?.Value<bool>() == true 
                && propertiesObject.ContainsKey("visualization");
            var hyperCubeDimensions = GetNavigationPointTokens(propertiesObject);
            var additionalDimensions = FilterTokens(hyperCubeDimensions, isAnalysisObject, includeDisabledProperties);

            items.AddRange(await BuildDimensionMetaItems(appWrapper, objectId, additionalDimensions));
        }
        catch (Exception e)
        {
            errors.Add(ErrorCollector.CollectError("GetGenericObjectProperties", e.Message, e));

            // On any failure the object still produces one placeholder item, with position 0, an
            // empty label and the exception message as its Error, next to the recorded error.
            items.Add(await BuildDimensionMetaItem(appWrapper, objectId, null, 0, string.Empty, e.Message));
        }

        return (items, errors);
    }

    private static async Task<(IEnumerable<VizObjectDimensionMeta> Dimensions, IEnumerable<CollectorError> Errors)> CollectLibraryDimensionsAsync(
        IAppWrapper appWrapper,
        CancellationToken ct)
    {
        var items = new List<VizObjectDimensionMeta>();
        var errors = new List<CollectorError>();

        try
        {
            // The library object is always read under the fixed id "DM01". Its results are tagged
            // with ObjectId "LL-DM01".
            var libProperties = await appWrapper.GetGenericObjectProperties("DM01");
            if (libProperties == null)
            {
                return (items, errors);
            }

            var qDimensionList = libProperties.Get<JArray>("qDim");
            var (defs, libDefs) = ParseLibraryDimensionDefinitions(qDimensionList);

            foreach (var def in defs)
            {
                // Field definitions get Def, DefExpanded and Label all set to the raw definition
                // text. No expansion or expression check is done for them.
                items.Add(new VizObjectDimensionMeta
                {
                    ObjectId = "LL-DM01", DimensionType = DimensionType.Simple,
                    Def = def, DefExpanded = def, Label = def
                });
            }

            foreach (var libId in libDefs)
            {
                items.Add(new VizObjectDimensionMeta
                {
                    ObjectId = "LL-DM01", DimensionType = DimensionType.Simple, LibraryId = libId
                });
            }
        }
        catch (Exception e)
        {
            // An "Access denied" GenericObjectException is dropped silently, leaving an empty
            // result. Any other exception is recorded.
            if (e is not GenericObjectException || !e.Message.Contains("Access denied"))
            {
                errors.Add(ErrorCollector.CollectError("GetGenericObjectProperties", e.Message, e));
            }
        }

        return (items, errors);
    }

    /// <summary>
    /// Reads each object entry of qDim. Non-object entries are skipped. For example,
    /// [{"qFieldDefs":["A",null,"B"]},{"qLibraryId":"x"}] yields Defs ["A","B"] and LibDefs ["x"].
    /// </summary>
    private static (IReadOnlyList<string> Defs, IReadOnlyList<string> LibDefs) ParseLibraryDimensionDefinitions(JArray? qDimensionList)
    {
        var defs = new List<string>();
        var libDefs = new List<string>();

        if (qDimensionList == null)
        {
            return (defs, libDefs);
        }

        foreach (var obj in qDimensionList.OfType<JObject>())
        {
            if (obj.TryGetValue("qFieldDefs", out var fieldDefs) && fieldDefs.Type != JTokenType.Null)
            {
                // qFieldDefs may be an array, in which case null entries are skipped, or a single
                // scalar, which is added as one definition.
                defs.AddRange(fieldDefs is JArray fieldDefArray
                    ? fieldDefArray.Where(t => t.Type != JTokenType.Null).Select(t => (string)t!)
                    : new[] { (string)fieldDefs! });
            }

            if (obj.TryGetValue("qLibraryId", out var libId) && libId.Type != JTokenType.Null)
            {
                libDefs.Add((string)libId!);
            }
        }

        return (defs, libDefs);
    }

    /// <summary>
    /// Uses recursive-descent JSONPath, so matches at any depth are returned. The result is
    /// concatenated in a fixed order: navigation point defs, social media defs, "dimensions"
    /// elements, then "buttons" elements. This order sets the positions assigned later.
    /// </summary>
    private static IEnumerable<JToken> GetNavigationPointTokens(JObject propertiesObject)
    {
        return new[]
        { 
            propertiesObject.SelectTokens("$..qNavigationPointDefs[*]"), 
            propertiesObject.SelectTokens("$..qSocialMediaDef[*]"),
            propertiesObject.SelectTokens("$..dimensions[*]"),
            propertiesObject.SelectTokens("$..buttons[*]")
        }.SelectMany(tokens => tokens);
    }

    private static IEnumerable<JToken> FilterTokens(IEnumerable<JToken> tokens, bool isAnalysisObject, bool includeDisabledProperties)
    {
        return tokens.Where(token => ShouldIncludeToken(token, isAnalysisObject, includeDisabledProperties));
    }

    private static async Task<IEnumerable<VizObjectDimensionMeta>> BuildDimensionMetaItems(
        IAppWrapper appWrapper,
        string objectId, 
        IEnumerable<JToken> tokens)
    {
        var result = new List<VizObjectDimensionMeta>();
        // Positions are 1-based and run across all tokens of the object, not per parent.
        var position = 0;

        foreach (var parent in tokens)
        {
            // A scalar token produces exactly one item and is labelled from itself.
            if (parent.Type != JTokenType.Array && parent.Type != JTokenType.Object)
            {
                 // NavigationPointsDef Occurs Here
                position += 1;

                result.Add(await BuildDimensionMetaItem(appWrapper, objectId, parent, position, GetDimensionLabel(parent)));
                continue;
            }

            // For an object or array, every direct child value becomes its own item and all of
            // them share the parent's label. For example, an object with two properties following
            // an item at position 3 gets positions 4 and 5.
            foreach (var child in parent.Values())
            {
                position += 1;

                result.Add(await BuildDimensionMetaItem(appWrapper, objectId, child, position, GetDimensionLabel(parent)));
            }
        }

        return result;
    }

    private static bool ShouldIncludeToken(JToken token, bool isAnalysisObject, bool includeDisabledProperties)
    {
        var path = token.Path;

        // Only root-level "buttons" paths are skipped for analysis objects. Buttons nested deeper
        // still pass this check.
        if (isAnalysisObject && path.StartsWith("buttons"))
        {
            return false;
        }

        foreach (var excluded in NonDimensionChartProperties)
        {
            if (path.StartsWith(excluded) || path.Contains(excluded))
            {
                return false;
            }
        }

        // Paths starting with "measures" or "dimensions" are dropped unless the caller asked to
        // include disabled properties.
        if (!includeDisabledProperties && IsDisabledProperty(path))
        {
            return false;
        }

        return true;
    }

    private static string? GetDimensionLabel(JToken? token)
    {
        if (token == null) { return null; }

        var (isLibrary, value) = ExtractTokenInfo(token);

        try
        {
            // In a filter pane, every token takes the object's root "title" as its label.
            if (token.Root.Value<string>("visualization") == "filterpane")
            {
                return token.Root.Value<string>("title");
            }

            // Label precedence is: qFieldDefs two levels up, then qLabelExpression one level up,
            // then two levels up, then a fallback derived from the token value. Library references
            // fall back to an empty string. Simple dimensions have their leading '=' characters
            // trimmed, so "=Country" becomes "Country". Other values are used unchanged.
            var label = GetSelectTokenValueString(token.Parent?.Parent, "qFieldDefs");
            if (label == null)
            {
                label = GetSelectTokenValueString(token.Parent, "qLabelExpression")
                    ?? GetSelectTokenValueString(token.Parent?.Parent, "qLabelExpression")
                    ?? (isLibrary
                        ? string.Empty
                        : QlikAppUtility.GetDimensionType(value) == DimensionType.Simple ? value.TrimStart('=') : value);
            }

            return label;
        }
        catch
        {
            // Any exception while resolving the label yields the literal label "Error" instead of
            // failing the item.
            return "Error";
        }
    }

    private static string? GetSelectTokenValueString(JToken? token, string path)
    {
        if (token == null) { return null; }
        var child = token.SelectToken(path);
        if (child == null) { return null; }
        // The result is passed through NullIfEmpty before returning, so the ?? chain in
        // GetDimensionLabel can move on to the next candidate.
        return (child.StringValue()).NullIfEmpty();
    }

    private static async Task<VizObjectDimensionMeta> BuildDimensionMetaItem(
        IAppWrapper appWrapper,
        string objectId, 
        JToken? token, 
        int dimensionPosition, 
        string? label, 
        string? errorMessage = null)
    {
        var meta = CreateBaseDimensionMeta(objectId, dimensionPosition, label, errorMessage);

        // When an error message is given, the token is ignored and the item is returned with only
        // its base fields set.
        if (errorMessage != null)
        {
            ErrorCollector.CollectError(meta, errorMessage, null);
            return meta;
        }

        try
        {
            await PopulateDimensionMetaFromToken(appWrapper, meta, token);
        }
        catch (Exception e)
        {
            // A failure during population is recorded against the item, which is still returned
            // with whatever fields were set before the exception.
            var error = $"BuildDimensionMetaItem: Error in path: {token}: {e.Message}";
            ErrorCollector.CollectError(meta, error, e);
        }

        return meta;
    }

    private static VizObjectDimensionMeta CreateBaseDimensionMeta(
        string objectId,
        int dimensionPosition,
        string? label,
        string? errorMessage)
    {
        return new VizObjectDimensionMeta
        {
            ObjectId = objectId,
            Label = label ?? string.Empty,
            Position = dimensionPosition,
            Error = errorMessage
        };
    }

    private static async Task PopulateDimensionMetaFromToken(
        IAppWrapper appWrapper,
        VizObjectDimensionMeta meta,
        JToken? token)
    {
        var tokenInfo = ExtractTokenInfo(token);
        var isLibrary = tokenInfo.IsLibrary;
        var value = tokenInfo.Value;

        // For a library reference, the value is stored as LibraryId and DefList holds one empty
        // string. Otherwise LibraryId is empty and DefList holds the value.
        meta.LibraryId = isLibrary ? value : string.Empty;
        meta.DefList = isLibrary ? new List<string>() { string.Empty } : new List<string>() { value };
        meta.DimensionType = QlikAppUtility.GetDimensionType(meta.DefList);

        // Paths are set before expansion and checking, so they remain filled even if the later
        // asynchronous calls throw.
        SetDimensionFilePath(meta, token);

        await GetDimensionExpansion(appWrapper, meta, isLibrary);
        await CheckDimensionExpression(appWrapper, meta, isLibrary);
    }

    private static (bool IsLibrary, string Value) ExtractTokenInfo(JToken? token)
    {
        // A value directly under a property is judged by that property's name. An array element is
        // judged by the property two levels up. For example, the value of "libraryId":"abc" counts
        // as a library reference, and so does each element of "qLibraryId":["x"].
        var parentIsProperty = token?.Parent?.Type == JTokenType.Property;
        var parent = parentIsProperty ? token?.Parent as JProperty : token?.Parent?.Parent as JProperty;
        var isLib = parent != null && (parent.Name == "qLibraryId" || parent.Name == "libraryId");
        var value = token?.StringValue() ?? string.Empty;

        return (isLib, value);
    }

    private static void SetDimensionFilePath(VizObjectDimensionMeta meta, JToken? token)
    {
        var propertyPath = token?.Path ?? string.Empty;
        meta.FullPropertyPath = propertyPath;
        meta.PropertyPath = TrimPropertyPath(propertyPath);
        meta.PropertyIsDisabled = IsDisabledProperty(propertyPath);
    }

    private static async Task GetDimensionExpansion(IAppWrapper appWrapper, VizObjectDimensionMeta meta, bool isLibrary)
    {
        // Only calculated, non-library dimensions are expanded. For all others DefExpanded keeps
        // its existing value.
        if (meta.DimensionType == DimensionType.Calculated && !isLibrary && meta.DefList.Count > 0)
        {
            meta.DefExpanded = await appWrapper.ExpandExpressionAsync(meta.Def);
        }
    }

    private static async Task CheckDimensionExpression(IAppWrapper appWrapper, VizObjectDimensionMeta meta, bool isLibrary)
    {
        if (meta.DimensionType == DimensionType.Calculated && !isLibrary && meta.DefList.Count > 0)
        {
            // Only the first definition is checked, after being quoted by QuoteFieldname. Every
            // other case gets an empty CheckResult.
            var expression = QlikAppUtility.QuoteFieldname(meta.DefList[0]);
            meta.CheckResult = await QlikAppUtility.CheckExpression(appWrapper, expression);
        }
        else
        {
            meta.CheckResult = string.Empty;
        }
    }

    private static bool IsDisabledProperty(string path)
    {
        // Only token paths starting with "measures" or "dimensions" count as disabled; the
        // comparison is ordinal and case-sensitive.
        return path.StartsWith("measures", StringComparison.Ordinal) || path.StartsWith("dimensions", StringComparison.Ordinal);
    }

    private static string TrimPropertyPath(string path)
    {
        // Strips every bracketed index, including empty brackets, so "dimensions[2].qDef" becomes
        // "dimensions.qDef". The match is bounded by a 10-second timeout.
        var expression = new Regex("\\[\\d*\\]", RegexOptions.None, TimeSpan.FromSeconds(10));
        return expression.Replace(path, string.Empty);
    }
}

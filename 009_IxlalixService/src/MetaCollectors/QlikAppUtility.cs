/*
 * Wraps Qlik Sense engine and repository calls used for metadata collection: checking expressions,
 * finding bookmarks, listing extensions, apps and derived fields, reading current selections, and
 * classifying or quoting field and dimension text. Engine calls are bounded with WaitAsync, with a
 * 60-second default. Many failures are caught, logged through the shared Logger and returned as a
 * message string or an empty result instead of being thrown. Temporary session objects are
 * destroyed on the engine and disposed after their layout is read. Several methods assign the
 * static RpcConnection.Timeout, which is process-wide state that persists after the call returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using NLog;
using Qlik.Engine;
using Qlik.Sense.Client;
using Qlik.Sense.JsonRpc;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Base;
using Dorretor;
using Dorretor.AST;

namespace Ixlalix.Service.MetaCollectors;

/// <summary>
/// Utility class for Qlik App API
/// </summary>
public static class QlikAppUtility
{
    /// <summary>
    /// Shared by all methods; timeouts and errors are logged here before being turned into return
    /// values.
    /// </summary>
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// One parser instance, reused by GetDimensionType to build a syntax tree for definitions
    /// written as expressions.
    /// </summary>
    private static readonly QlikParserFacade QlikParserFacade = new();

    /// <summary>
    /// Blocks on the engine's CheckExpressionAsync for at most the given timeout, or 60 seconds
    /// when it is null. Returns an empty string for a valid expression, the engine's error text
    /// plus any unresolved field names for an invalid one, or a message describing the failure.
    /// </summary>
    public static string CheckExpression(IApp app, string expression, List<string> columnLabels = null, TimeSpan? timeout = null)
    {
        try
        {
            var checkResult = app?.CheckExpressionAsync(expression, columnLabels)
                .WaitAsync(timeout ?? TimeSpan.FromSeconds(60)).GetAwaiter().GetResult();
            return FormatCheckResult(expression, checkResult);
        }
        catch (Exception ex)
        {
            // WaitAsync raises TimeoutException when the engine has not answered in time; the
            // caller then gets a fixed message rather than the exception text.
            if (ex is TimeoutException)
            {
                Logger.Error($"⏱️ The call timed out after {timeout} seconds. 💀 Bad  expression: {expression.AbbreviateWithEllipsis(30)}.");
                return $"⏱️ The call timed out after {timeout} seconds. 💀";
            }

            // Any other failure is returned as "TypeName : message", so callers receive a string
            // instead of an exception.
            Logger.Error(ex, $"Error checking expression");
            return ex.GetType().Name + " : " + ex.Message;
        }
    }



    /// <summary>
    /// Counterpart for an IAppWrapper with the same timeout default, result format and error
    /// handling, but it awaits instead of blocking the calling thread.
    /// </summary>
    public static async Task<string> CheckExpression(IAppWrapper appWrapper, string expression, List<string> columnLabels = null, TimeSpan? timeout = null)
    {
        try
        {
            var checkResult = await appWrapper?.CheckExpressionAsync(expression, columnLabels)
                .WaitAsync(timeout ?? TimeSpan.FromSeconds(60));
            return FormatCheckResult(expression, checkResult);
        }
        catch (Exception ex)
        {
            if (ex is TimeoutException)
            {
                Logger.Error($"⏱️ The call timed out after {timeout} seconds. 💀 Bad  expression: {expression.AbbreviateWithEllipsis(30)}.");
                return $"⏱️ The call timed out after {timeout} seconds. 💀";
            }

            Logger.Error(ex, $"Error checking expression");
            return ex.GetType().Name + " : " + ex.Message;
        }
    }


    /// <summary>
    /// Starts with the engine's ErrorMsg, or empty. When there are bad field names it adds the
    /// label "Unresolved fieldname: " once, preceded by a space if ErrorMsg was non-empty, then
    /// each name in quotes followed by a space. Example: "Sum(Salse)" with a bad field at From 4,
    /// Count 5 and no ErrorMsg gives Unresolved fieldname: "Salse" with a trailing space.
    /// </summary>
    private static string FormatCheckResult(string expression, CheckExpressionResult checkResult)
    {
        var strb = new StringBuilder(checkResult?.ErrorMsg ?? string.Empty);
        if (checkResult.BadFieldNames.Any())
        {
            int badFieldCount = 0;
            foreach (var badField in checkResult.BadFieldNames)
            {
                // The label is written only before the first bad field.
                if (badFieldCount == 0)
                {
                    if (strb.Length > 0) strb.Append(" ");
                    strb.Append("Unresolved fieldname: ");
                }
                badFieldCount++;
                strb.Append('"');
                // From and Count are offsets into the checked text, so the expression passed here
                // must be the same string that was sent to the engine.
                strb.Append(expression.AsSpan(badField.From, badField.Count));
                strb.Append("\" ");
            }
        }

        return strb.ToString();
    }


    /// <summary>
    /// Gets the bookmark identifier by title.
    /// </summary>
    /// <param name="app">The IApp object.</param>
    /// <param name="title">The title.</param>
    /// <param name="timeout">The timeout in seconds.</param>
    /// <returns></returns>
    public static async Task<string> GetBookmarkIdByTitle(Qlik.Engine.IApp app, string title, TimeSpan timeout)
    {
        // A zero TimeSpan is treated as not given and becomes 60 seconds; it bounds only fetching
        // the bookmark list, not the later GetLayoutAsync.
        timeout = (timeout == new TimeSpan()) ? TimeSpan.FromSeconds(60) : timeout;
        try
        {
            // The bookmark list object is disposed when the using block ends, after its layout has
            // been read.
            using (IBookmarkList bookmarkList = await app.GetBookmarkListAsync().WaitAsync(timeout))
            {
                var bookmarkListObject = await bookmarkList.GetLayoutAsync();
                // Titles are compared ignoring case under the invariant culture; the first match
                // wins when titles repeat, and null is returned when none match.
                var service = bookmarkListObject.BookmarkList.Items.FirstOrDefault(b =>
                    b.Data.Title.Equals(title, StringComparison.InvariantCultureIgnoreCase));
                return service?.Info.Id;
            }
        }
        catch (Exception ex)
        {
            // On failure the returned string is a message rather than a bookmark id.
            if (ex is TimeoutException)
            {
                var errmsg = $"The call timed out after {timeout}.";
                Logger.Error(errmsg);
                return errmsg;
            }

            Logger.Error(ex, "Error retrieving bookmark by title");
            return ex.GetType().Name + " : " + ex.Message;
        }
    }

    /// <summary>
    /// Gets the extension list from the Qlik instance
    /// </summary>
    public static List<string> GetExtensionList(Qlik.Engine.IApp app, LocationFacade locationFacade, TimeSpan? timeout = null)
    {
        // Sets the static RPC timeout to 180000 ms (3 * 60 * 1000), and it stays at that value
        // after this method returns.
        RpcConnection.Timeout = 3 * 60 * 1000;
        GenericObject genericObject = null;
        // A session object of type "appobjectlist" whose "extensionListDef" property makes the
        // engine include an extensionList in its layout.
        var extensionListProperties = new GenericObjectProperties { Info = new NxInfo { Type = "appobjectlist" } };
        using (var properties = extensionListProperties)
        {
            try
            {
                var extensionListDef = new ExtensionListDef();
                properties.Set("extensionListDef", extensionListDef);
                // The object exists only for this call; the finally block destroys it on the
                // engine and disposes the local handle.
                genericObject = app?.CreateGenericSessionObject(properties);
                //extensions created in the hub
                var extList = genericObject.GetLayout().Get<ExtensionList>("extensionList");
                var extensionList = extList.Items.ToList();
                //extensions imported in the QMC
                var hubAppObjects = locationFacade.QrsClient.GetAsync<JToken>("qrs/app/object/full?filter=app.id%20eq%20%27493f7fef-9e0f-4046-9bdc-eded4ee60b16%27").Result;
                // The JSONPath filter keeps objects whose name matches ^QQ_ and adds their
                // qExtensionMeta.name; an object without that token adds null.
                extensionList.AddRange(hubAppObjects.SelectTokens("$[?(@.name =~ /^QQ_/)]").Select(x => (string)x.SelectToken("qExtensionMeta.name")));
                return extensionList;
            }
            catch (Exception ex)
            {
                //timeout
                if (ex is TimeoutException)
                {
                    var errmsg = $"⏱️ Extension list call timed out after {timeout} seconds.";
                    Logger.Error(errmsg);
                    return new List<string>();
                }

                Logger.Error(ex, "Error retrieving extension list");
            }
            finally
            {
                // Runs after both success and failure; genericObject is still null if creating it
                // failed, and then there is nothing to remove.
                if (genericObject != null)
                {
                    app.DestroyGenericSessionObject(genericObject.Id);
                    genericObject.Dispose();
                }
            }
        }

        return new List<string>();
    }

    /// <summary>
    /// Creates a temporary field-list session object with every Show flag set, reads its layout and
    /// groups the items that carry derived-field data by field name. Errors are not caught here and
    /// reach the caller, but the finally block still destroys the session object.
    /// </summary>
    public static IEnumerable<DerivedFields> GetDerivedFieldNames(IApp app)
    {
        //Set the timeout
        RpcConnection.Timeout = 90000;
        GenericObject genericObject = null;
        var genericObjectProperty = new GenericObjectProperties { Info = new NxInfo() { Type = "undefined" } };

        using (var prop = genericObjectProperty)
        {
            var fieldListDef = new FieldListDef()
            {
                ShowDefinitionOnly = true,
                ShowDerivedFields = true,
                ShowHidden = true,
                ShowImplicit = true,
                ShowSemantic = true,
                ShowSrcTables = true,
                ShowSystem = true
            };
            prop.Set("qFieldListDef", fieldListDef);
            genericObject = app?.CreateGenericSessionObject(prop);

            try
            {
                var fieldList = genericObject.GetLayout().Get<FieldList>("qFieldList");
                // ToList copies the items before the finally block destroys the session object, so
                // the deferred grouping and projection below run over this in-memory list.
                var t = fieldList.Items.ToList();
                // Items with the same name merge into one entry whose names are flattened from all
                // of its derived field lists and their field defs. Example: a field with two
                // derived lists of two defs each gives one entry with four names.
                return t.Where(x => x.DerivedFieldData != null).GroupBy(x => x.Name)
                    .Select(g => new DerivedFields()
                    {
                        SourceFieldName = g.Key,
                        DerivedFieldNames = g.SelectMany(x => x.DerivedFieldData.DerivedFieldLists)
                            .SelectMany(f => f.FieldDefs).Select(d => d.Name).ToList()
                    });
            }
            finally
            {
                if (genericObject != null)
                {
                    app.DestroyGenericSessionObject(genericObject.Id);
                    genericObject.Dispose();
                }

                // The definition is disposed only after the session object is gone; prop itself is
                // disposed by the enclosing using.
                fieldListDef?.Dispose();
            }
        }
    }


    /// <summary>
    /// Gets the IApp from the wrapper and delegates to the IApp overload.
    /// </summary>
    public static async Task<IEnumerable<DerivedFields>> GetDerivedFieldNamesAsync(IAppWrapper appWrapper)
    {
        var app = await appWrapper.GetAppAsync();
        return await GetDerivedFieldNamesAsync(app);
    }

    /// <summary>
    /// Same flags, grouping and cleanup as the synchronous version, with each engine call awaited
    /// instead of blocking.
    /// </summary>
    public static async Task<IEnumerable<DerivedFields>> GetDerivedFieldNamesAsync(IApp app)
    {
        //Set the timeout
        RpcConnection.Timeout = 90000;
        GenericObject genericObject = null;
        var genericObjectProperty = new GenericObjectProperties { Info = new NxInfo() { Type = "undefined" } };

        using (var prop = genericObjectProperty)
        {
            var fieldListDef = new FieldListDef()
            {
                ShowDefinitionOnly = true,
                ShowDerivedFields = true,
                ShowHidden = true,
                ShowImplicit = true,
                ShowSemantic = true,
                ShowSrcTables = true,
                ShowSystem = true
            };
            prop.Set("qFieldListDef", fieldListDef);
            genericObject = await app?.CreateGenericSessionObjectAsync(prop);

            try
            {
                var genericObjectLayout = await genericObject.GetLayoutAsync();
                var fieldList = genericObjectLayout.Get<FieldList>("qFieldList");
                var t = fieldList.Items.ToList();
                return t.Where(x => x.DerivedFieldData != null).GroupBy(x => x.Name)
                    .Select(g => new DerivedFields()
                    {
                        SourceFieldName = g.Key,
                        DerivedFieldNames = g.SelectMany(x => x.DerivedFieldData.DerivedFieldLists)
                            .SelectMany(f => f.FieldDefs).Select(d => d.Name).ToList()
                    });
            }
            finally
            {
                if (genericObject != null)
                {
                    await app.DestroyGenericSessionObjectAsync(genericObject.Id);
                    genericObject.Dispose();
                }

                fieldListDef?.Dispose();
            }
        }
    }


    /// <summary>
    /// Gets the App identifier.
    /// </summary>
    /// <param name="locationFacade">The QRS facade</param>
    /// <param name="appid">The app id</param>
    /// <returns></returns>
    public static AppIdentifierEntry GetAppIdentifier(LocationFacade locationFacade, string appid)
    {
        // Loads every app identifier and takes the first whose AppId equals appid under
        // case-sensitive string equality; null when none match.
        return GetAppIdentifiers(locationFacade).FirstOrDefault(x => x.AppId == appid);
    }

    /// <summary>
    /// Gets the app identifiers.
    /// </summary>
    /// <param name="locationFacade">The QRS facade instance</param>
    /// <returns></returns>
    public static IEnumerable<AppIdentifierEntry> GetAppIdentifiers(LocationFacade locationFacade)
    {
        // Each engine app identifier is copied into an AppIdentifierEntry, with null names, reload
        // times and thumbnails replaced by empty strings.
        Location location = locationFacade.Location;
        RpcConnection.Timeout = 3 * 60 * 1000;
        var appList = new List<AppIdentifierEntry>();
        foreach (var appIdentifier in location.GetAppIdentifiers())
        {
            var appItemEntry = new AppIdentifierEntry();
            // A failure while copying one app is stored in that entry's Error field, and the
            // partly filled entry is still added, so one bad app does not stop the list.
            try
            {
                appItemEntry.AppId = appIdentifier.AppId;
                appItemEntry.AppName = appIdentifier.AppName ?? string.Empty;
                appItemEntry.ConnectedUsers = appIdentifier.ConnectedUsers;
                appItemEntry.FileSize = (long)appIdentifier.FileSize;
                appItemEntry.FileTime = appIdentifier.FileTime;
                appItemEntry.LastReloadTime = appIdentifier.LastReloadTime ?? string.Empty;
                appItemEntry.Thumbnail = appIdentifier.Thumbnail?.Url ?? string.Empty;
                appItemEntry.Title = appIdentifier.Title;
            }
            catch (Exception ex)
            {
                string err = "Error :" + ex.Message;
                appItemEntry.Error = err;
            }

            appList.Add(appItemEntry);
        }

        return appList;
    }


    /// <summary>
    /// Quotes the name of the field if it is not already quoted or the first char in is one of the defined litteral letters.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    public static string QuoteFieldname(string name)
    {
        // Null or empty names come back unchanged.
        if (name == null || name.Length == 0) return name;
        // Leading whitespace is ignored for this test only, and the returned value keeps it.
        // Examples: "Sales" becomes "[Sales]", while "=Sum(x)" and "[Sales]" are returned as they
        // are.
        if (name.TrimStart().Substring(0, 1)
                .IsOneOf("=", "[", "\"")) // if starts with '=' or '[' or '"'
        {
            return name; // return without doing anything
        }

        // else put inside range with '[' and ']'
        return "[" + name + "]";
    }

    /// <summary>
    ///  Removes the quotes from the fieldname.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns></returns>
    public static string UnQuoteFieldname(string name)
    {
        // Strips at most two leading characters and one trailing character from the set = [ ] ".
        // Example: "=[Sales]" loses "=", then "[", then "]", giving "Sales"; "Sales" is unchanged.
        if (name == null || name.Length == 0) return name;

        string[] chars = ["=", "[", "]", "\""];

        if (name.Length > 0 && name.Substring(0, 1).IsOneOf(chars)) name = name.Substring(1);
        if (name.Length > 0 && name.Substring(0, 1).IsOneOf(chars)) name = name.Substring(1);
        if (name.Length > 0 && name.Substring(name.Length - 1).IsOneOf(chars)) name = name.Substring(0, name.Length - 1);

        return name;
    }

    /// <summary>
    /// Returns Invalid for null and Complex as soon as any definition is complex; otherwise Simple,
    /// including for an empty sequence.
    /// </summary>
    public static DimensionType GetDimensionType(IEnumerable<string> defs)
    {
        if (defs == null)
        {
            return DimensionType.Invalid;
        }

        foreach (var i in defs)
        {
            if (GetDimensionType(i) == DimensionType.ComplexDimension)
            {
                return DimensionType.ComplexDimension;
            }
        }

        return DimensionType.SimpleDimension;
    }

    /// <summary>
    /// A definition is simple unless it starts with "=" after leading whitespace. Expression
    /// definitions are parsed and count as simple only when the root has exactly one child whose
    /// node type is named LiteralString; any other tree, a parse failure or a parser exception
    /// gives Complex.
    /// </summary>
    public static DimensionType GetDimensionType(string def)
    {
        if (def == null)
        {
            return DimensionType.SimpleDimension;
        }

        if (!def.TrimStart().StartsWith("=", StringComparison.OrdinalIgnoreCase))
        {
            return DimensionType.SimpleDimension;
        }
    
        try
        {
            var result = QlikParserFacade.GetTreeForText(def, true);
            if (result.Correct)
            {
                if (result.Root.Children.Count == 1)
                {
                    var firstnode = result.Root.Children?.FirstOrDefault()?.GetType()?.Name;
                    if (firstnode == "LiteralString")
                    {
                        return DimensionType.SimpleDimension;
                    }
                }
                return DimensionType.ComplexDimension;
            }
            else
            {
                Logger.Error("Unable to parse dimension: {0}", def);
                return DimensionType.ComplexDimension;
            }
        }
        catch (Exception e)
        {
            Logger.Error(e, "Unable to parse dimension: {0}", def);
            return DimensionType.ComplexDimension;
        }
    }

    /// <summary>
    /// Renders the selections of the default state first, then renders again for each alternate
    /// state in the app layout after switching the object's StateName. Returns an empty string for
    /// a null app, and a message on timeout or failure.
    /// </summary>
    public static string GetCurrentSelections(IApp app, TimeSpan? timeout = null)
    {
        var strb = new StringBuilder();
        if (app == null) return strb.ToString();
        ICurrentSelection currentSelectionsObj = null;

        try
        {
            currentSelectionsObj = app.GetCurrentSelectionAsync().WaitAsync(timeout ?? TimeSpan.FromSeconds(60))
                .GetAwaiter().GetResult();
            strb.Append(BuildStatesString(currentSelectionsObj));
            foreach (var stateName in app.GetAppLayout().StateNames)
            {
                // The property change is made inside the SuspendedLayout scope, and
                // BuildStatesString reads the layout only after that scope has ended.
                using (currentSelectionsObj.SuspendedLayout)
                {
                    currentSelectionsObj.Properties.StateName = stateName;
                }

                strb.Append(BuildStatesString(currentSelectionsObj));
            }
        }
        catch (Exception ex)
        {
            if (ex is TimeoutException)
            {
                var errmsg = $"The call timed out after {timeout} seconds.";
                Logger.Error(errmsg);
                return errmsg;
            }

            Logger.Error(ex, "Unable to retrieve engine current selections");
            return ex.GetType().Name + " : " + ex.Message;
        }

        // Reached only on success, when the session object is destroyed on the engine and its
        // handle disposed.
        if (currentSelectionsObj != null)
        {
            app.DestroyGenericSessionObject(currentSelectionsObj.Id);
            currentSelectionsObj.Dispose();
        }

        return strb.ToString();
    }

    /// <summary>
    /// True only for a boolean true or a string that bool.TryParse reads as true, such as "True";
    /// null, numbers and other strings give false.
    /// </summary>
    public static bool ToBool(object raw)
    {
        if (raw == null) return false;
        if (raw is bool bt) return bt;
        if (raw is string s && bool.TryParse(s, out bool p)) return p;
        return false;
    }


    /// <summary>
    /// Renders one state as a Section element that carries the state name, or "" when the name is
    /// blank, and its selections as "Field : Selected" pairs joined by spaces. States without
    /// selections produce an empty string and so add nothing to the summary.
    /// </summary>
    private static string BuildStatesString(ICurrentSelection currentSelectionsObj)
    {
        if (currentSelectionsObj?.Layout?.SelectionObject?.Selections?.Any() == true)
        {
            return (@$"<Section state ={(string.IsNullOrWhiteSpace(currentSelectionsObj.Layout.StateName) ? @"""""" : currentSelectionsObj.Layout.StateName)}>
<Selections>
{(string.Join(" ", currentSelectionsObj.Layout?.SelectionObject?.Selections.Select(x => x.Field + " : " + x.Selected)))}
</Selections>
</Section>");
        }

        return string.Empty;
    }
}

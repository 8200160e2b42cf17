// Routes of the service (009 controllers) that the UI calls through IxlalixApiHttpClient, whose
// base address ends in /api/v1/.
internal static class Urls
{
    /// <summary>
    /// Unlike the rest of the class, this is message text, not a route.
    /// </summary>
    public const string Action_GetView = "Get view failed";
    public const string App_GetApp = "apps/";
    public const string App_GetAppbookmarks = "apps/";
    /// <summary>
    /// Joined as "apps?connectionId=" + id + "&amp;nextPage=" + marker; the second part starts with
    /// '&amp;' because the query already has its '?'.
    /// </summary>
    public const string Applist_SelectStream = "apps?connectionId=";
    public const string Applist_NextPageMarker = "&nextPage=";
    /// <summary>
    /// With an app id between them, "apps/" + "A1" + "/openstatus?connectionId=" + "C1" gives
    /// "apps/A1/openstatus?connectionId=C1".
    /// </summary>
    public const string Applist_SelectOpenStatus = "apps/";
    public const string Applist_ConnectionMarker = "/openstatus?connectionId=";
    public const string Calculate_Object = "apps/";
    public const string Calculate_Object_V2 = "/calculate";
    public const string Collector_CreateCollector = "collectors";
    public const string Collector_GetCollector = "collectors/";
    public const string Collector_GetId = "collectors/";
    public const string Collector_SelectView = "collectors";
    public const string Flag_GetFlagDetail = "/views/flagdetails/";
    public const string Home_StreamMarker = "&stream=";
    public const string Lineage_ExpandSelect = "/select";
    public const string Menu_StreamView = "apps/streams?connectionId=";
    /// <summary>
    /// Concatenated at compile time to "collectors/{collectorId}/meta/{id}"; the braced
    /// placeholders from UiConstants stay in the text for a caller to replace.
    /// </summary>
    public const string Meta_SelectMetaRaw = "collectors/" + UiConstants.Api_CollectorId + "/meta/" + UiConstants.Api_Id;
    public const string UploadReloadLog = "/api/v1/apps/reloads/logs/analyze";
}

internal static class ApiDefaults
{
    public const string Route = "apps";
    /// <summary>
    /// Query postfix that starts with '?', so it belongs after a route that has no query yet.
    /// </summary>
    public const string PostfixUndoNoPropertyUpdate = "?undo=true";
}

internal static class UiConstants
{
    public const string Api_CollectorId = "{collectorId}";
    public const string Api_Id = "{id}";
    /// <summary>
    /// Braced names such as {Type} and {Path} are kept literally in the text.
    /// </summary>
    public const string Log_BadType = "No view route for type {Type}";
    public const string Log_GetViewFormat = "Get view {Path}";
    public const string Log_CollectorNotFound = "Collector {Id} not found";
    public const string Error_ParseFormat = "Parse error: ";
}

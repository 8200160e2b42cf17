// Routes of the service (009 controllers) that the UI calls through IxlalixApiHttpClient.
internal static class Urls
{
    public const string Action_GetView = "Get view failed";
    public const string App_GetApp = "api/v1/apps/";
    public const string App_GetAppbookmarks = "api/v1/apps/";
    public const string Applist_SelectStream = "api/v1/apps?connectionId=";
    public const string Applist_NextPageMarker = "&nextPage=";
    public const string Applist_SelectOpenStatus = "api/v1/apps/";
    public const string Applist_ConnectionMarker = "/openstatus?connectionId=";
    public const string Calculate_Object = "api/v1/apps/";
    public const string Calculate_Object_V2 = "/calculate";
    public const string Collector_CreateCollector = "api/v1/collectors";
    public const string Collector_GetCollector = "api/v1/collectors/";
    public const string Collector_GetId = "api/v1/collectors/";
    public const string Collector_SelectView = "api/v1/collectors";
    public const string Flag_GetFlagDetail = "/views/flagdetails/";
    public const string Home_StreamMarker = "&stream=";
    public const string Lineage_ExpandSelect = "/select";
    public const string Menu_StreamView = "api/v1/apps/streams?connectionId=";
    public const string Meta_SelectMetaRaw = "api/v1/collectors/" + UiConstants.Api_CollectorId + "/meta/" + UiConstants.Api_Id;
    public const string UploadReloadLog = "/api/v1/apps/reloads/logs/analyze";
}

internal static class ApiDefaults
{
    public const string Route = "api/v1/apps";
    public const string PostfixUndoNoPropertyUpdate = "?undo=true";
}

internal static class UiConstants
{
    public const string Api_CollectorId = "{collectorId}";
    public const string Api_Id = "{id}";
    public const string Log_BadType = "No view route for type {Type}";
    public const string Log_GetViewFormat = "Get view {Path}";
    public const string Log_CollectorNotFound = "Collector {Id} not found";
    public const string Error_ParseFormat = "Parse error: ";
}

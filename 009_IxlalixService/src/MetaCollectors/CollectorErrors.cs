namespace Ixlalix.Service.MetaCollectors;

/// <summary>
/// Error texts MetaCollector sets on a collection or records as collector errors.
/// </summary>
public static class CollectorErrors
{
    public const string LicenseProblem = "The licence does not allow analysing this app.";
    public const string GetAppReloadLogContentError = "GetAppReloadLogContent";
    public const string GetChildInfoError = "GetChildInfo ";
    public const string GetSheetObjectIdsError = "GetSheetObjectIds";
}

public static class CollectorErrorMessages
{
    public const string NoEntitlement = "The user has no Qlik Sense licence (entitlement) on this server.";
}

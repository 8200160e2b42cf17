namespace Ixlalix.Service.Services;

/// <summary>
/// Result texts of CommandResponse and other fixed values the services pass on.
/// </summary>
public static class CommandStatus
{
    public const string NoNewData = nameof(NoNewData);
    public const string FilesCreated = nameof(FilesCreated);
    public const string FilesFailed = nameof(FilesFailed);
}

public static class ResultTypes
{
    public const string FileTransfer = "Success";
    public const string FatalError = nameof(FatalError);
}

public static class ProductName
{
    public const string Engine = "IxlalixEngine";
}

public static class SheetType
{
    // Handed to SheetMeta.ToView as its version argument: empty counts as the default version.
    public const string Sheet = "";
}

public static class QixConstants
{
    public static class ObjectType
    {
        public const string CALCULATION = "ixlalix-calculation";
    }

    public static class NxProperties
    {
        public const string QNHC_MODE = "qHyperCubeDef";
        public const string QNHYPERCUBE = "qHyperCube";
        public const string QNTITLE = "title";
    }
}

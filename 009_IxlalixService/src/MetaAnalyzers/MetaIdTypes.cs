namespace Ixlalix.Service.MetaAnalyzers;

/// <summary>
/// MetaId.Type values (the meta entity's class name) used to find parents by type.
/// </summary>
public static class MetaIdTypes
{
    public const string MetaEntity_ScriptReferenceMeta = "ScriptReferenceMeta";
    public const string MetaEntity_TableFieldMeta = "TableFieldMeta";
}

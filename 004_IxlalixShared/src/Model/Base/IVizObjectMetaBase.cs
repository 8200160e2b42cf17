/*
 * Visualization object meta data (type, title, library id, extension and master flags, context
 * set, description, state) together with the VizClass name constants.
 */
namespace Ixlalix.Shared.Model.Base;

public interface IVizObjectMetaBase : IMetaBase
{
    string Id { get; set; }
    string ParentObjectId { get; set; }
    string Type { get; set; }
    string Title { get; set; }
    string LibraryId { get; set; }
    string VizClass { get; set; }
    bool IsExtensionMissing { get; set; }
    bool IsMasterVisualization { get; set; }
    string ExtensionMeta { get; set; }
    string ContextSetExpression { get; set; }
    string Description { get; set; }
    string StateName { get; set; }
}

/// <summary>
/// Holds the string values for IVizObjectMetaBase.VizClass; because that property is a plain
/// string, the type does not limit it to these three.
/// </summary>
public static class VizClass
{
    public const string Native = "Native";
    public const string Extension = "Extension";
    public const string Widget = "Widget";
}

/*
 * Defines the shape shared by the three change kinds. The JsonDerivedType attributes let
 * System.Text.Json write and read them through this interface, tagging each with its class name as
 * the type discriminator.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.AppPatch.Changes;

[JsonDerivedType(typeof(ProposedObjectChange), "ProposedObjectChange")]
[JsonDerivedType(typeof(ProposedDimensionChange), "ProposedDimensionChange")]
[JsonDerivedType(typeof(ProposedMeasureChange), "ProposedMeasureChange")]
public interface IProposedChange
{
    string AppId { get; }
    string ObjectId { get; }
    string ChangeMetaType { get; }
    string ObjectName { get; }
    bool MustSucceed { get; }
    bool Enabled { get; set; }
    bool StateIsValid { get; }
    bool IsAlreadyUpdated { get; }
    string StateValidationMessage { get; set; }

    IProposedChange GetUndoChange();

    /// <summary>
    /// Ignored by both serializers because ChangeResult.Change points back at the change, which
    /// would form a reference cycle.
    /// </summary>
    [JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    ChangeResult ChangeResult { get; set; }
}

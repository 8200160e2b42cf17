/*
 * Proposes a set of property-level patches on one object. Its validity and already-updated flags
 * are aggregates over those property changes, and its undo is built by reversing each of them.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.AppPatch.Changes;

public class ProposedObjectChange : IProposedChange
{

    public string AppId { get; set; }
    public string ObjectId { get; set; }
    public string ObjectName { get; set; }
    public bool MustSucceed { get; init; }
    public string ChangeMetaType { get; init; }
    /// <summary>
    /// True only when every property still holds its expected value; an empty list gives true and a
    /// null list throws.
    /// </summary>
    public bool StateIsValid => PropertyChanges.All(x => x.IsExpected);
    /// <summary>
    /// True when every property already holds its target value, so applying the change again would
    /// alter nothing.
    /// </summary>
    public bool IsAlreadyUpdated => PropertyChanges.All(x => x.IsAlreadyUpdated);
    public bool Enabled { get; set; } = true;
    public string StateValidationMessage { get; set; }
    public List<ProposedPropertyChange> PropertyChanges { get; set; }
    [JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public ChangeResult ChangeResult { get; set; }

    public ProposedObjectChange() { }

    /// <summary>
    /// Each property change is reversed in its existing order; MustSucceed is not copied and
    /// Enabled resets to true.
    /// </summary>
    public IProposedChange GetUndoChange()
    {
       
        return new ProposedObjectChange
        {
            AppId = AppId,
            ObjectId = ObjectId,
            ObjectName = ObjectName,
            ChangeMetaType = ChangeMetaType,
            PropertyChanges = PropertyChanges.Select(x=>x.GetUndoChange()).ToList(),
         };
    }

    public override string ToString()
    {
        return $"Object: {ObjectName}, {string.Join(", ", PropertyChanges)} ";
    }
}

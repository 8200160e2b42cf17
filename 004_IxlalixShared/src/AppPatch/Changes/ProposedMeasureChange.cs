/*
 * Proposes creating or deleting one measure described by Qlik MeasureProperties. Its id and
 * display name are read from those properties, and a rename keeps the title and label aligned.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Qlik.Sense.Client;

namespace Ixlalix.Shared.AppPatch.Changes;

public class ProposedMeasureChange : IProposedChange
{
    public string AppId { get; init; }

    /// <summary>
    /// Null when the properties or their Info are missing.
    /// </summary>
    public string ObjectId => MeasureProperties?.Info?.Id;
    public string ChangeMetaType { get; init; }

    [Required(ErrorMessage = "Measure Name is required")]
    public string ObjectName
    {
        get => MeasureProperties?.MetaDef?.Title ?? "";
        // Renaming sets both the MetaDef title and the measure label, reaching the label by
        // casting to the engine's GenericMeasureProperties. Nothing is written while no properties
        // are attached.
        set
        {
            if (MeasureProperties != null)
            {
                MeasureProperties.MetaDef.Title = value;
                ((Qlik.Engine.GenericMeasureProperties)MeasureProperties).Measure.Label = value;
            }
        }
    }
    public bool MustSucceed { get; init; }
    public bool StateIsValid { get; set; }
    public string StateValidationMessage { get; set; }
    /// <summary>
    /// Never reports the change as already made.
    /// </summary>
    public bool IsAlreadyUpdated => false;
    public bool Enabled { get; set; } = true;
    public MeasureProperties MeasureProperties { get; set; }
    public MeasureChangeType ChangeType { get; set; }
    [JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public ChangeResult ChangeResult { get; set; }

    public ProposedMeasureChange() { }

    /// <summary>
    /// Undo keeps the app and the same properties object and flips the action: Create becomes
    /// Delete, while Delete, Destroy and Copy become Create. MustSucceed and ChangeMetaType are not
    /// copied.
    /// </summary>
    public IProposedChange GetUndoChange()
    {
        var undoChange = new ProposedMeasureChange
        {
            AppId = AppId,
            MeasureProperties = MeasureProperties,
            ChangeType = ChangeType == MeasureChangeType.Create ? MeasureChangeType.Delete : MeasureChangeType.Create
        };

        return undoChange;
    }

    public override string ToString()
    {
        return $"Measure: {ObjectName}/{ObjectId}, Action: {ChangeType.ToString()}";
    }

    public enum MeasureChangeType
    {
        Create,
        Delete,
        Copy,
        /// <summary>
        /// Same value as Delete, so either name means the same action.
        /// </summary>
        Destroy = Delete
    }
}

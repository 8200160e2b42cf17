/*
 * Proposes creating or deleting one dimension described by Qlik DimensionProperties. Its id and
 * display name are read from, and written to, those properties rather than kept as separate
 * fields.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Qlik.Sense.Client;

namespace Ixlalix.Shared.AppPatch.Changes;

public class ProposedDimensionChange : IProposedChange
{
    public string AppId { get; init; }

    /// <summary>
    /// Null when the properties or their Info are missing.
    /// </summary>
    public string ObjectId => DimensionProperties?.Info?.Id;
    public string ChangeMetaType { get; init; }

    [Required(ErrorMessage = "Measure Name is required")]
    public string ObjectName
    {
        get => DimensionProperties?.MetaDef?.Title ?? "";
        // Writes are dropped while no properties are attached; a null MetaDef would still throw.
        set { if (DimensionProperties != null) DimensionProperties.MetaDef.Title = value; }
    }
    public bool MustSucceed { get; init; }
    public bool StateIsValid { get; set; }
    public string StateValidationMessage { get; set; }
    /// <summary>
    /// Never reports the change as already made.
    /// </summary>
    public bool IsAlreadyUpdated => false;
    public bool Enabled { get; set; } = true;
    public DimensionProperties DimensionProperties { get; set; }
    public DimensionChangeType ChangeType { get; set; }
    [JsonIgnore]
    [Newtonsoft.Json.JsonIgnore]
    public ChangeResult ChangeResult { get; set; }

    public ProposedDimensionChange() { }

    /// <summary>
    /// Undo keeps the app and the same properties object and flips the action: Create becomes
    /// Delete, while Delete, its alias Destroy and Copy all become Create. MustSucceed and
    /// ChangeMetaType are not carried over, and Enabled starts true again.
    /// </summary>
    public IProposedChange GetUndoChange()
    {
        var undoChange = new ProposedDimensionChange
        {
            AppId = AppId,
            DimensionProperties = DimensionProperties,
            ChangeType = ChangeType == DimensionChangeType.Create ? DimensionChangeType.Delete : DimensionChangeType.Create
        };

        return undoChange;
    }

    public override string ToString()
    {
        return $"Measure: {ObjectName}/{ObjectId}, Action: {ChangeType.ToString()}";
    }

    public enum DimensionChangeType
    {
        Create,
        Delete,
        Copy,
        /// <summary>
        /// Shares Delete's value, so any test for Delete also matches Destroy.
        /// </summary>
        Destroy = Delete
    }
}

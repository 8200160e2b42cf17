/*
 * Records the outcome of applying one proposed change. Success means there is no error message,
 * and Applied means AppliedTime is something other than DateTime.MinValue. Building a result links
 * it back onto its change, and UndoPatch holds the reverse NxPatch array for one object along with
 * the action type it undoes.
 */
namespace Ixlalix.Shared.AppPatch.Changes;

public class ChangeResult
{
    /// <summary>
    /// An empty error string counts as success, just like null.
    /// </summary>
    public bool IsSuccessful => string.IsNullOrEmpty(ErrorMessage);
    public string ErrorMessage { get; init; }
    public bool Applied => AppliedTime != DateTime.MinValue;
    public DateTime AppliedTime { get; init; }

    public IProposedChange Change { get; init; }
    public string User { get; init; }

    public ChangeResult(IProposedChange change, string errorMessage = null)
    {
        Change = change;
        ErrorMessage = errorMessage;
        // The constructor stamps local time, so Applied is true unless an initializer later sets
        // AppliedTime back to MinValue.
        AppliedTime = DateTime.Now;
        // Storing this on the change replaces any earlier result for it; a null change throws
        // here.
        Change.ChangeResult = this;
    }

    public override string ToString()
    {
        return $"{Change}; {(string.IsNullOrEmpty(ErrorMessage) ? "Applied: " + Applied : "Error: " + ErrorMessage)} ";
    }

    public string ToAuditString()
    {
        var user = User;
        return $"App Change Audit - User: {user}, AppId: {Change.AppId}, Time: {AppliedTime}, {ToString()}";
    }

}

public enum ChangeActionType
{
    Patch,
    MeasureCreate,
    MeasureDelete
}

public class UndoPatch
{
    public string PatchId { get; init; }
    public string AppId { get; init; }
    public string ObjectId { get; init; }
    public Qlik.Engine.NxPatch[] UndoPatches { get; set; }
    public ChangeActionType UndoActionType { get; init; }
}

/*
 * Describes one patch at one property path, comparing the value read from the app with both the
 * expected starting value and the target.
 */
using Qlik.Engine;

namespace Ixlalix.Shared.AppPatch.Changes;

public class ProposedPropertyChange
{
    public string Path { get; init; }
    public string PathLabel { get; init; }
    public string CurrentExpectedValue { get; init; }
    /// <summary>
    /// Filled in after the object is read; IsExpected, IsAlreadyUpdated and the undo patch all
    /// depend on it.
    /// </summary>
    public string CurrentActualValue { get; set; }
    public string TargetValue { get; init; }
    public string Error { get; set; }
    /// <summary>
    /// Uses ordinal string equality, so two nulls match, as for a newly added library id whose
    /// expected value is null.
    /// </summary>
    public bool IsExpected => CurrentActualValue == CurrentExpectedValue;
    public bool IsAlreadyUpdated => CurrentActualValue == TargetValue;
    public NxPatch Patch { get; init; }
    public bool Enabled = true;

    /// <summary>
    /// Labels (by name) of the property a value change applies to.
    /// </summary>
    public enum ChangeValueProperty
    {
        Expression,
        Library_Id
    }

    public ProposedPropertyChange() { }

    /// <summary>
    /// Swaps the expected and target values and builds the reverse patch from CurrentActualValue,
    /// which must therefore be read before undo is requested. Error and the actual value are not
    /// carried over.
    /// </summary>
    public ProposedPropertyChange GetUndoChange()
    {

        return new ProposedPropertyChange
        {
            Path = Path,
            PathLabel = PathLabel,
            CurrentExpectedValue = TargetValue,
            TargetValue = CurrentExpectedValue,
            Patch = PatchBuilder.CreateReversePatch(this)
        };
    }

    public override string ToString()
    {
        return $"Property: {PathLabel}, TargetValue: {TargetValue} {(string.IsNullOrEmpty(Error) ? "" : "Error: " + Error)}";
    }
}

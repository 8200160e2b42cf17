using Ixlalix.Shared.AppPatch.Changes;

namespace Ixlalix.Shared.ViewModels;

/// <summary>
/// Per-client UI state for a flag: resolved state, hide flag, last patch result, and undo data.
/// </summary>
public class AnalysisFlagStateViewModel
{
    public int FlagId { get; set; }

    public int Id { get; set; }

    public string TypeKey { get; set; }

    public string RefMetaName { get; set; }

    public bool Resolved { get; set; }

    public bool Hidden { get; set; }

    public string PatchId { get; set; }

    /// <summary>
    /// Data needed to reverse the applied patch identified by PatchId.
    /// </summary>
    public IEnumerable<UndoPatch> UndoPatches { get; set; }

    public DateTime PatchTime { get; set; }
}

/*
 * Builds ProposedObjectChange instances for two edits to an object's properties: replacing an
 * expression, or switching an inline definition to a library item. It also builds the inverse
 * NxPatch used for undo. Paths arrive in dotted JSON form and become slash-separated patch paths
 * through PatchHelper.ToPatchPath, while values are serialized to JSON text.
 */
using System.Text.Json;
using Qlik.Engine;
using Ixlalix.Shared.AppPatch.Changes;

namespace Ixlalix.Shared.AppPatch;

public class PatchBuilder
{

    /// <summary>
    /// Produces one Replace patch; for example, the path .qHyperCubeDef.qMeasures[0].qDef.qDef
    /// becomes /qHyperCubeDef/qMeasures/0/qDef/qDef.
    /// </summary>
    public static ProposedObjectChange ChangeValue(string appId, string objectId,
          string path, string newDef, string currentDef, string changeMetaType, 
          string objectName = "", string pathLabel = "Expression")
    {
        var propertyChanges = new List<ProposedPropertyChange>();
        var patchPath = PatchHelper.ToPatchPath(path);

        propertyChanges.Add(new ProposedPropertyChange
        {
            Path = path,
            PathLabel = pathLabel,
            CurrentExpectedValue = currentDef,
            TargetValue = newDef,
            Patch = new NxPatch
            {
                Op = NxPatchOperationType.Replace,
                Path = patchPath,
                Value = JsonSerializer.Serialize(newDef)
            }
        });

        return new ProposedObjectChange() 
        {
            AppId = appId,
            ObjectId = objectId,
            ObjectName = objectName,
            ChangeMetaType = changeMetaType, 
            PropertyChanges = propertyChanges
        };

    }

    /// <summary>
    /// Produces two property changes, listed in this order: remove the inline definition, then add
    /// a sibling qLibraryId holding the library item id.
    /// </summary>
    public static ProposedObjectChange ChangeDefToLibraryId(string appId, string objectId,
        string path, string libraryId, string currentDef, string changeMetaType, 
        string objectName = "")
    {
        var propertyChanges = new List<ProposedPropertyChange>();
        var patchPath = PatchHelper.ToPatchPath(path);
        string[] suffixes = ["/qDef/qDef", "/qExpression"];
        // The first suffix in the list that the path ends with wins; any other path is rejected
        // just below.
        var suffixLength = PatchHelper.FindSuffixLength(patchPath, suffixes);
        if (suffixLength == -1)
        {
            throw new ArgumentException("Unexpected path: " + patchPath);
        }
        // Strips the suffix and appends qLibraryId, so /qHyperCubeDef/qMeasures/0/qDef/qDef loses
        // its 10-character /qDef/qDef and becomes /qHyperCubeDef/qMeasures/0/qLibraryId.
        var switchPatchLibraryIdPath = patchPath[..^suffixLength] + "/qLibraryId";

        propertyChanges.Add(
            new ProposedPropertyChange
            {
                Path = path,
                PathLabel = "Expression",
                CurrentExpectedValue = currentDef,
                TargetValue = null,
                Patch = new NxPatch
                {
                    Op = NxPatchOperationType.Remove,
                    Path = patchPath
                }
            });

        
        propertyChanges.Add(new ProposedPropertyChange
        {
            Path = switchPatchLibraryIdPath,
            PathLabel = "Library Id",
            CurrentExpectedValue = null,
            TargetValue = libraryId,
            Patch = new NxPatch
            {
                Op = NxPatchOperationType.Add,
                Path = switchPatchLibraryIdPath,
                Value = JsonSerializer.Serialize(libraryId)
            }
        });

        return new ProposedObjectChange()
        {
            AppId = appId,
            ObjectId = objectId,
            ObjectName = objectName,
            ChangeMetaType = changeMetaType,
            PropertyChanges = propertyChanges
        };

    }

    /// <summary>
    /// Add becomes Remove at the same path, while Remove and Replace become Add and Replace
    /// carrying the serialized CurrentActualValue. Undo therefore restores what was actually
    /// observed rather than what was expected. Any other operation yields null.
    /// </summary>
    public static NxPatch CreateReversePatch(ProposedPropertyChange change)
    {
        var op = change.Patch;

        switch (op.Op)
        {
            case NxPatchOperationType.Add:
                return new NxPatch
                {
                    Op = NxPatchOperationType.Remove,
                    Path = op.Path
                };

            case NxPatchOperationType.Remove:
                return new NxPatch
                {
                    Op = NxPatchOperationType.Add,
                    Path = op.Path,
                    Value = JsonSerializer.Serialize(change.CurrentActualValue)
                };

            case NxPatchOperationType.Replace:
                return new NxPatch
                {
                    Op = NxPatchOperationType.Replace,
                    Path = op.Path,
                    Value = JsonSerializer.Serialize(change.CurrentActualValue)
                };

            default:
                return null;
        }
    }

   
}

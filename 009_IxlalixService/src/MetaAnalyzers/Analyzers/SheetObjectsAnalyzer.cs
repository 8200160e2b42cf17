/*
 * Marks a sheet object as missing when its ObjectId matches no object in model.VizObjects.
 */
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class SheetObjectsAnalyzer
{
    public static void Analyze(MetaModel model, CancellationToken ct)
    {
        if (model.SheetObjects == null)
        {
            return;
        }

        // A hash set of ids gives a constant-time lookup for each sheet object. model.VizObjects
        // must not be null, because this line sits outside any catch.
        var vizObjectIds = model.VizObjects.Select(x => x.Id).ToHashSet();
        foreach (SheetObjectMeta sheetObj in model.SheetObjects)
        {
            ct.ThrowIfCancellationRequested();
            try { sheetObj.IsMissingObject = !vizObjectIds.Contains(sheetObj.ObjectId); }
            catch (Exception e) { model.CollectorErrors.Add(ErrorCollector.CollectError(sheetObj, e.Message, e)); }
        }
    }

}

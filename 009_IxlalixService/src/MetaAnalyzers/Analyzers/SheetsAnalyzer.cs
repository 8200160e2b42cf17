/*
 * Attaches to each sheet the visualization objects placed on it and its sheet expressions. A
 * second pass attaches the analysis flags raised beneath each sheet.
 */
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class SheetsAnalyzer
{
    public static void Analyze(MetaModel model, CancellationToken ct)
    {
        if (model.Sheets == null)
        {
            return;
        }

        // The lookup maps a sheet Id to the VizObjects whose Id matches an ObjectId among that
        // sheet's SheetObjects. Sheets with the same Id share one key, and FirstOrDefault below
        // takes the first list.
        var sheetObjectMeta = model.Sheets.ToLookup(x => x.Id, x => model.SheetObjects
            .Where(y => y.SheetId == x.Id).SelectMany(m => model.VizObjects.Where(o => o.Id == m.ObjectId)).ToList());
        foreach (SheetMeta sheet in model.Sheets)
        {
            ct.ThrowIfCancellationRequested();
            try
            {
                sheet.SheetObjects = sheetObjectMeta[sheet.Id].FirstOrDefault();
                sheet.Expressions = model.SheetExpressions.Where(x => x.SheetId == sheet.Id).ToList();
            }
            catch (Exception e) { model.CollectorErrors.Add(ErrorCollector.CollectError(sheet, e.Message, e)); }
        }
    }

    public static void AnalyzePostFlags(MetaModel model, CancellationToken ct)
    {
        if (model.Sheets == null)
        {
            return;
        }
        // Each flag is paired with every id that ParentsByType("Sheet#") returns for its MetaId,
        // so a flag under two sheets lands in both groups. AnalysisFlags must already be filled
        // before this runs.
        var flagsMeta = model.AnalysisFlags.SelectMany(flag => flag.MetaId.ParentsByType("Sheet#").Select(metaid => metaid.Id), (flag, SheetMetaId) => new { SheetMetaId, flag })
                            .ToLookup(x => x.SheetMetaId, x => x.flag);
        foreach (SheetMeta sheet in model.Sheets)
        {
            ct.ThrowIfCancellationRequested();
            // A sheet with no flags gets an empty list, not null.
            try { sheet.ChildFlags = flagsMeta[sheet.MetaId.Id].ToList(); }
            catch (Exception e) { model.CollectorErrors.Add(ErrorCollector.CollectError(sheet, e.Message, e)); }
        }
    }

}

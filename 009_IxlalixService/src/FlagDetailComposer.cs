/*
 * Builds detail rows for one analysis flag in a MetaModel. GetDetailFor finds the flag by its meta
 * id and picks a builder by flag type, and each builder returns a list of property lists, one
 * inner list per row. Only UnusedField, EmptyObjectSheet and NoteSheetNoUsage flags have builders,
 * so any other type, or an id not found in the model, gives null. Labels come from bg.wz lookups
 * and values come from the referenced meta objects, and the class keeps no state beyond its
 * logger.
 */
using Qlik.Engine;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.ViewModels;
using System.Linq;
using Newtonsoft.Json.Linq;
using Ixlalix.Service.Mapping;
using Ixlalix.Shared.Model.User;
using NLog;

namespace Ixlalix.Service;

public static class FlagDetailComposer
{
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public static List<List<MetaPropertyViewModel>> GetDetailFor(int flagId, MetaModel model)
    {
        List<List<MetaPropertyViewModel>>? result = null;
        // Matches on MetaId.Id, and if ids repeat only the first matching flag is used.
        var flag = model.AnalysisFlags.Where(flag => flag.MetaId.Id == flagId).FirstOrDefault();
        if (flag is null)
        {
            _logger.Error("Looking for flag id {0}, but not present in meta", flagId);
            // result is still null here, so callers receive null rather than an empty list.
            return result;
        }

        switch (flag.Flag)
        {
            case AnalysisFlagType.UnusedField:
                result = createUnusedFieldDetail(flag, model);
                break;
            case AnalysisFlagType.EmptyObjectSheet:
                result = createEmptyObjectSheet(flag, model);
                break;
            case AnalysisFlagType.NoteSheetNoUsage:
                result = createNoteSheetNoUsage(flag, model);
                break;
        }

        // Still null for flag types that have no case above.
        return result;
    }

    /// <summary>
    /// Adds one row per meta id in RefCohort, holding the type name (with the cohort id as its
    /// source) and the name. A use count follows when the referenced meta is a field, master
    /// measure, variable or viz-object expression, and any other meta kind gets only the first two
    /// entries.
    /// </summary>
    private static List<List<MetaPropertyViewModel>> createUnusedFieldDetail(AnalysisFlag flag, MetaModel model)
    {
        var result = new List<List<MetaPropertyViewModel>>();
        foreach (var metaId in flag.RefCohort)
        {
            var refObj = model.GetMeta(metaId.Id);
            var properties = new List<MetaPropertyViewModel>()
            {
                new() { Label = bg.wz(1819974796), Value = refObj.CommonTypeName, SourceMetaId = [metaId.ToView()] },
                new() { Label = bg.wz(1819974833), Value = refObj.CommonName }
            };

            // The row is added before the switch, and entries appended afterwards still appear
            // because the list is held by reference.
            result.Add(properties);
            switch (refObj)
            {
                case FieldMeta fieldMeta:
                    properties.Add(new MetaPropertyViewModel
                        { Label = bg.wz(1819974842), Value = fieldMeta.UseCount.ToString() }
                    );
                    break;
                case MasterMeasureMeta mm:
                    properties.Add(new MetaPropertyViewModel
                        { Label = bg.wz(1819974842), Value = mm.UseCount.ToString() }
                    );
                    break;
                case VariableMeta vm:
                    properties.Add(new MetaPropertyViewModel
                        { Label = bg.wz(1819974842), Value = vm.UseCount.ToString() }
                    );
                    break;
                case VizObjectExpressionMeta vom:     
                    properties.Add(new MetaPropertyViewModel
                        { Label = bg.wz(1819974842), Value = vom.UseCount.ToString() }
                    );
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Gives a single row for the visualisation in RefObject: its sheet name linked to the sheet's
    /// meta id, then type, title and object id.
    /// </summary>
    private static List<List<MetaPropertyViewModel>> createEmptyObjectSheet(AnalysisFlag flag, MetaModel model)
    {
        var properties = new List<MetaPropertyViewModel>();
        var viz = flag.RefObject as VizObjectMeta;

        // Finds the sheet by name, not by SheetId, and when nothing matches FirstOrDefault gives 0
        // as AssociatedId.
        var sheetId = model.Sheets
            .Where(x => x.Name == viz.SheetName)
            .Select(x => x.MetaId.Id)
            .FirstOrDefault();
        properties.Add(new MetaPropertyViewModel { Label = bg.wz(1819974826), Value = viz.SheetName, AssociatedId = sheetId, SheetId = viz.SheetId})
        ;
        properties.Add(new MetaPropertyViewModel { Label = bg.wz(1819974878), Value = viz.Type});
        properties.Add(new MetaPropertyViewModel { Label = bg.wz(1819974862), Value = viz.Title});
        properties.Add(new MetaPropertyViewModel { Label = bg.wz(1819974907), Value = viz.Id});
        
        var result = new List<List<MetaPropertyViewModel>>()
        {
            properties
        };
        
        return result;
    }

    /// <summary>
    /// Gives a single row for the table in RefObject. The first entry joins its synthetic field
    /// names and is linked to the table's meta id. The second lists each non-synthetic field that
    /// also exists in model.Fields, written as its name and then its joined source tables between
    /// two fixed strings.
    /// </summary>
    private static List<List<MetaPropertyViewModel>> createNoteSheetNoUsage(AnalysisFlag flag, MetaModel model)
    {
        var properties = new List<MetaPropertyViewModel>();
        var viz = flag.RefObject as TableMeta;

        // Both queries are deferred and run only when joined below, and sourceFields is enumerated
        // again for every model field in the Contains check.
        var syntheticFields = viz.TableFields.Where(field => field.IsSynthetic).Select(field => field.FieldName);
        var sourceFields = viz.TableFields.Where(field => !field.IsSynthetic).Select(field => field.FieldName);

        // Output follows the order of model.Fields, not the order of the table's fields.
        var loadScriptFields = model.Fields
            .Where(field => sourceFields.Contains(field.Name))
            .Select(field => field.Name + bg.wz(1819975028) + string.Join(bg.wz(1819971869),field.SrcTables) + bg.wz(1819975039));

        properties.Add(new MetaPropertyViewModel { Label = bg.wz(1819974891), Value = string.Join(bg.wz(1819971869),syntheticFields), AssociatedId = flag.RefObject.MetaId.Id});
        properties.Add(new MetaPropertyViewModel { Label = bg.wz(1819974680), Value = string.Join(bg.wz(1819971588),loadScriptFields)});
        
        var result = new List<List<MetaPropertyViewModel>>()
        {
            properties
        };
        
        return result;
    }
}

/*
 * Resolves, for each action in the model, the object that holds it and links the field, variable
 * and bookmark it names to their metas, raising a flag when a named target is not found. Lookups
 * are built once before the loop: fields and variables by name, bookmarks by id, and objects by id
 * from viz objects and sheets. Cancellation is checked before each action, and an exception in one
 * action is recorded and the loop moves on.
 */
using Ixlalix.Service.MetaAnalyzers;
using Ixlalix.Service.MetaAnalyzers.Analyzers;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers;

public static class ActionsAnalyzer
{
    public static void Analyze(MetaModel model, CancellationToken ct)
    {
        if (model.Actions == null)
            return;
    
        var fieldLookup = model.Fields
            .ToLookup(x => x.Name, x => x);
        
        var variableLookup = model.Variables
            .ToLookup(x => x.Name, x => x);
        
        var bookmarkLookup = model.Bookmarks
            .ToLookup(x => x.Id, x => x);
        
        // DistinctBy keeps the first viz object for each id, so ToDictionary does not throw on
        // repeated ids.
        var referableObjects = model.VizObjects
            .DistinctBy(x => x.Id)
            .ToDictionary(x => x.Id, x => (IMetaBase)x);
        
        var sheets = model.Sheets.ToDictionary(x => x.Id, x => (IMetaBase)x);
        foreach (var kv in sheets)
        {
            // Add throws if a sheet id is already a viz object id, and this runs before the
            // per-action try block.
            referableObjects.Add(kv.Key, kv.Value);
        }

        foreach (var action in model.Actions)
        {
            ct.ThrowIfCancellationRequested();
            try
            {
                // An id not found leaves ContainingObjectRef null.
                referableObjects.TryGetValue(action.ObjectId, out var containingObjectRef);
                action.ContainingObjectRef = containingObjectRef;

                if (!string.IsNullOrEmpty(action.Field))
                {
                    // A lookup returns an empty sequence for a missing key, so Any chooses between
                    // linking and flagging.
                    var fields = fieldLookup[action.Field];
                    if (fields.Any())
                    {
                        AnalyzerCommon.LinkFields(fields, action, model);
                    }
                    else
                    {
                        // The same flag type is used for a missing field, variable or bookmark;
                        // each returned flag gets a label and the missing name as details.
                        FlagBuilder.CreateFlag(AnalysisFlagType.UnusedFieldId, action, model)
                            .ForEach(x =>
                            {
                                x.DetailStrings.AddRange(["Field Name:", action.Field]);
                            });
                    }
                }

                if (!string.IsNullOrEmpty(action.Variable))
                {
                    var variables = variableLookup[action.Variable];
                    if (variables.Any())
                        AnalyzerCommon.LinkVariables(variables, action, model);
                    else
                    {
                        
                        FlagBuilder.CreateFlag(AnalysisFlagType.UnusedFieldId, action, model)
                            .ForEach(x =>
                            {
                                x.DetailStrings.AddRange(["Variable Name:", action.Variable]);
                            });
                    }
                }

                if (!string.IsNullOrEmpty(action.Bookmark))
                {
                    // Bookmarks are matched by Id, not by name.
                    var bookmarks = bookmarkLookup[action.Bookmark];
                    if (bookmarks.Any())
                        AnalyzerCommon.LinkBookmarks(bookmarks, action, model);
                    else
                    {
                        FlagBuilder.CreateFlag(AnalysisFlagType.UnusedFieldId, action, model)
                            .ForEach(x =>
                            {
                                x.DetailStrings.AddRange(["Bookmark Id:", action.Bookmark]);
                            });
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is recorded against the action, and the remaining actions are still
                // analyzed.
                model.CollectorErrors.Add(ErrorCollector.CollectError(action, ex.Message, ex,"ActionsAnalyzer.cs"));
            }
        }           
    }
}

/*
 * Shared helpers the analyzers use to parse a meta object's expression and to connect meta objects
 * to each other through two-way parent/child MetaId links and use counts. ParseExpression either
 * reuses another object's parsed elements or parses Def and DefExpanded, then links the fields,
 * variables and measures found, creates one FunctionMeta per function name, and finally builds
 * colored versions of both definitions. The public Link methods do the same two-way linking for
 * callers such as the actions analyzer and record any exception in the model's CollectorErrors
 * instead of throwing. Function ids come from one static counter shared by every call in the
 * process.
 */
using System.Collections.Concurrent;
using Qlik.Engine;
using Ixlalix.Service.Helpers;
using Ixlalix.Service.Mapping;
using Ixlalix.Service.MetaAnalyzers.Analyzers;
using Ixlalix.Service.MetaCollectors;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.Syntax;

namespace Ixlalix.Service.MetaAnalyzers;

public static class AnalyzerCommon
{
    #region Parsing

    

    /// <summary>
    /// When copyFrom is given, parsing is skipped and its parsed elements are reused, but obj still
    /// gets its own links, use counts and new FunctionMeta objects.
    /// </summary>
    public static async Task ParseExpression<T>(T obj, MetaModel model, IParsableExpression? copyFrom = null)
        where T : IParsableExpression, IMetaBase
    {
        if (copyFrom != null)
            obj.ParsedElements = copyFrom.ParsedElements;
        else
        {
            string defToParse = obj.Def;
            string defExpandedToParse = obj.DefExpanded;

            // if normal dimension, apply quotes
            if (obj is DimensionMetaBase dim && dim.DimensionType == DimensionType.NormalDimension)
            {
                // The expanded text is replaced by the same quoted Def, so for normal dimensions
                // both inputs to the parser are identical and any expansion is ignored.
                defToParse = QlikAppUtility.QuoteFieldname(defToParse);
                defExpandedToParse = defToParse;
            }
            
            // The last argument is true for any dimension type, not only normal dimensions.
            obj.ParsedElements = ParserHelper.ParseElements(obj.MetaId, defToParse, defExpandedToParse, model, model.GetScanIdList(), true, obj is DimensionMetaBase);
        }


        // create links - fields
        obj.Fields.AddRange(obj.ParsedElements.Fields);
        // Use counts are raised first, then the two-way links are added; linking errors go to
        // CollectorErrors, while the AddRange above them is not guarded.
        LinkMetaBases(obj.ParsedElements.Fields);
        LinkMetaBasesWithChildren(obj.ParsedElements.Fields, obj, model.CollectorErrors);

        // create links - variables
        obj.Variables.AddRange(obj.ParsedElements.Variables);
        LinkMetaBases(obj.ParsedElements.Variables);
        LinkMetaBasesWithChildren(obj.ParsedElements.Variables, obj, model.CollectorErrors);

        // create links - measures (which has been parsed)
        obj.Measures.AddRange(obj.ParsedElements.Measures);
        LinkMetaBases(obj.ParsedElements.Measures);
        LinkMetaBasesWithChildren(obj.ParsedElements.Measures, obj, model.CollectorErrors);

        // create links - functions
        foreach (string funcName in obj.ParsedElements.Functions)
        {
            // Each entry in Functions yields a separate FunctionMeta, so a name listed twice
            // produces two metas; each is stored on obj and in the model.
            var result = CreateFunctionMetaWithChildMetaId(funcName, obj, obj.ParsedElements.ExpressionIdentifiers);
            obj.Functions.Add(result);
            model.Functions.Add(result);
        }

        // color expressions
        try
        {
            // Any coloring failure falls back to the plain text so that parsing still completes.
            obj.DefColored = await ExpressionColorer.Colorize(obj.Def, obj.ExpressionIdentifiers.ToView().ToList());
        }
        catch
        {
            obj.DefColored = obj.Def;
        }
        
        // An identical expanded definition reuses the first result and skips a second Colorize
        // call.
        if (obj.DefExpanded == obj.Def)
            obj.DefExpandedColored = obj.DefColored;
        else
        {
            try
            {
                obj.DefExpandedColored = await ExpressionColorer.Colorize(obj.DefExpanded, obj.ExpressionIdentifiers.ToView().ToList());
            }
            catch
            {
                obj.DefExpandedColored = obj.DefExpanded;
            }
        }
    }
    
    /// <summary>
    /// Counts distinct tables holding non-key fields used outside set expressions. Example: A is a
    /// non-key field in T1 and T2, and B is a non-key field in T1, which gives 2.
    /// </summary>
    public static int TableCountForExpression(ParsedElements parsedElements, MetaModel model)
    {
        
        // get unique field names used in measure
        var fieldnames = parsedElements.NonSetFields.Select(x => x.Name);
        
        // get unique tables count for used fields
        return model.TableFields
            .Where(x => fieldnames.Contains(x.FieldName) && x?.KeyType == KeyType.NOT_KEY)
            .Select(x => x.TableName)    
            .Distinct().Count();
    }
    
    #endregion Parsing


    #region Support functions

    private static int GetUniqueId()
    {
        // The counter starts at 0, so the first id is 1; the atomic increment keeps ids distinct
        // across concurrent analyzers.
        return Interlocked.Increment(ref _uniqueCounter); // System.Threading.Interlocked.Increment
    }

    private static int _uniqueCounter;
    
    
    #region linking metabases
    
    
    /// <summary>
    /// Only raises use counts and adds no links; ParseExpression pairs it with
    /// LinkMetaBasesWithChildren.
    /// </summary>
    private static void LinkMetaBases(IEnumerable<IMetaBase> items)
    {
        foreach (IMetaBase metaBase in items)
            metaBase.IncrementUseCount();
    }

    /// <summary>
    /// Adds every field as a child of meta, adds meta as each field's parent and raises each
    /// field's use count. A null argument does nothing, and exceptions are recorded under meta's
    /// name.
    /// </summary>
    public static void LinkFields(IEnumerable<FieldMeta>? fields, IMetaBase meta, MetaModel model)
    {
        if (fields == null || meta == null)
            return;
        
        try
        {
            meta.MetaId.ChildMetaIds.AddRange(fields.Select(x => x.MetaId));
            foreach (FieldMeta metaBase in fields)
            {
                metaBase.MetaId.ParentMetaIds.Add(meta.MetaId);
                metaBase.IncrementUseCount();
            }
        }
        catch (Exception ex)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(meta.MetaName, ex.Message, ex, "AnalyzerCommon.cs"));
        }
    }
    
    /// <summary>
    /// Same pattern as LinkFields, for variables.
    /// </summary>
    public static void LinkVariables(IEnumerable<VariableMeta>? variables, IMetaBase meta, MetaModel model)
    {
        if (variables == null || meta == null)
            return;
        
        try
        {
            meta.MetaId.ChildMetaIds.AddRange(variables.Select(x => x.MetaId));
            foreach (VariableMeta metaBase in variables)
            {
                metaBase.MetaId.ParentMetaIds.Add(meta.MetaId);
                metaBase.IncrementUseCount();
            }
        }
        catch (Exception ex)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(meta.MetaName, ex.Message, ex, "AnalyzerCommon.cs"));
        }
        
    }

    /// <summary>
    /// Same pattern as LinkFields, for bookmarks.
    /// </summary>
    public static void LinkBookmarks(IEnumerable<BookmarkMeta>? bookmarks, IMetaBase meta, MetaModel model)
    {
        if (bookmarks == null || meta == null)
            return;
        
        try
        {
            meta.MetaId.ChildMetaIds.AddRange(bookmarks.Select(x => x.MetaId));
            foreach (BookmarkMeta metaBase in bookmarks)
            {
                metaBase.MetaId.ParentMetaIds.Add(meta.MetaId);
                metaBase.IncrementUseCount();
            }
        }
        catch (Exception ex)
        {
            model.CollectorErrors.Add(ErrorCollector.CollectError(meta.MetaName, ex.Message, ex, "AnalyzerCommon.cs"));
        }
    }
    
    
    /// <summary>
    /// Links both ways like LinkFields but leaves use counts unchanged; errors go into the given
    /// bag.
    /// </summary>
    private static void LinkMetaBasesWithChildren(IEnumerable<IMetaBase>? items, IMetaBase meta, ConcurrentBag<CollectorError> collectorErrors)
    {
        if (items == null || meta == null)
            return;
        
        try
        {
            meta.MetaId.ChildMetaIds.AddRange(items.Select(x => x.MetaId));
            foreach (IMetaBase metaBase in items)
            {
                metaBase.MetaId.ParentMetaIds.Add(meta.MetaId);
            }
        }
        catch (Exception ex)
        {
            collectorErrors.Add(ErrorCollector.CollectError(meta.MetaName, ex.Message, ex, "AnalyzerCommon.cs"));
        }
        
    }

    #endregion linking metabases
    

    private static FunctionMeta CreateFunctionMetaWithChildMetaId(string functionName, IMetaBase meta, 
        List<ExpressionIdentifier>? expressionIdentifiers)
    {
        string name = functionName;
        // The name is lowercased before matching, so only identifiers whose FunctionName is
        // exactly the lowercased name are linked below.
        name = name.ToLower();
            
        FunctionMeta function = new()
        {
            Name = name,
            Id = GetUniqueId()
        };
        
        function.IncrementUseCount();
        // The new function is linked both ways to the owning meta before any sub-expression links
        // are added.
        function.MetaId.ParentMetaIds.Add(meta.MetaId);
        meta.MetaId.ChildMetaIds.Add(function.MetaId);
        
        
        if (expressionIdentifiers != null)
        {
            // find matching identifiers which have children - sub expression, assign meta id to the function meta as childId
            var functionMetaIds = expressionIdentifiers.Where(x=>x.FunctionName == name && x.IdentifierMetaId != null)
                .Select(x => x.IdentifierMetaId);
            if (functionMetaIds != null && functionMetaIds.Any())
            {
                function.MetaId.ChildMetaIds.AddRange(functionMetaIds);
                foreach (var childId in functionMetaIds)
                {
                    childId.ParentMetaIds.Add(function.MetaId);
                }
            }
        }
        
        return function;
    }
    #endregion Support functions
}

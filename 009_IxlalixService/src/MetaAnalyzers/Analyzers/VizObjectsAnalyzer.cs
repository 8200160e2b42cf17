/*
 * Completes each visualization object in a MetaModel using lookups over calc times, sheet
 * placements, sheets, dimensions and expressions. It sets a display name, calc time, sheet, use
 * count, parent object, attached dimensions and expressions, and the missing-extension flag. The
 * expressions attached are whatever model.VizObjectExpressions holds at the time of the call. A
 * failure on one object is recorded and the loop moves on, but a cancellation stops the whole
 * pass.
 */
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.MetaAnalyzers.Analyzers
{
    public static class VizObjectsAnalyzer
    {
        public static void Analyze(MetaModel model, CancellationToken ct)
        {
            if (model.VizObjects == null) return;
            // Lookups are built once so that each object is resolved by key instead of by
            // rescanning the lists.
            var calcTimeLookup = model.CalcTimes.ToLookup(x => x.ObjectId, x => x);
            var sheetLookup = model.SheetObjects.ToLookup(x => x.ObjectId, x => x.SheetId);
            var parentLookup = model.SheetObjects.ToLookup(x => x.ObjectId, x => x.ParentObjectId);
            var sheetNameLookup = model.Sheets.ToLookup(x => x.Id, x => x.Name);
            var dimensionLookup = model.VizObjectDimensions.ToLookup(x => x.ObjectId, x => x);
            var expressionLookup = model.VizObjectExpressions.ToLookup(x => x.ObjectId, x => x);
            foreach (var obj in model.VizObjects)
            {
                // This check sits outside the try, so a cancellation leaves Analyze instead of
                // being recorded as an object error.
                ct.ThrowIfCancellationRequested();
                try
                {
                    // For example, Type "barchart", an empty Title and Id "a1" give "barchart -
                    // <no title> (a1)".
                    obj.Name = $"{obj.Type} - {(obj.Title.Length == 0 ? "<no title>" : obj.Title)} ({obj.Id})";
                    // When no calc times exist, CalcTime is left untouched.
                    if (model != null && model.CalcTimes?.Count > 0)
                    {
                        // -------------------------
                        // CALC TIME
                        // -------------------------
                        obj.CalcTime = calcTimeLookup[obj.Id].FirstOrDefault();
                        if (obj.CalcTime != null) obj.CalcTime.ObjectName = obj.Name;
                    }
                    if (obj.IsMasterVisualization == false)
                    {
                        // -------------------------
                        // SHEET
                        // -------------------------
                        obj.SheetId = sheetLookup[obj.Id].FirstOrDefault() ?? string.Empty;
                        // Resolved from the SheetId just set; an unknown or empty id gives an
                        // empty name.
                        obj.SheetName = sheetNameLookup[obj.SheetId].FirstOrDefault() ?? string.Empty;

                        // -------------------------
                        // LIBRARY
                        // -------------------------
                        obj.UseCount = 1;
                        // The flag is recomputed from LibraryId after the sheet data is filled. A
                        // sheet instance linked to a library item therefore keeps its sheet and a
                        // UseCount of 1.
                        obj.IsMasterVisualization = !string.IsNullOrEmpty(obj.LibraryId);
                    }
                    else
                    {
                        obj.SheetName = "- MASTER VIZ LIBRARY ITEM -";
                        // A master item's UseCount is the number of objects whose LibraryId equals
                        // its Id, and it can be 0.
                        obj.UseCount = model.VizObjects.Count(x => x?.LibraryId == obj.Id);
                    }
                    // -------------------------
                    // DIMENSIONS
                    // -------------------------
                    obj.Dimensions = dimensionLookup[obj.Id].ToList();

                    // -------------------------
                    // EXPRESSIONS
                    // -------------------------
                    obj.Expressions = expressionLookup[obj.Id].ToList();

                    // -------------------------
                    // COVERED ELEMENTS
                    // -------------------------
                    obj.ParentObjectId = parentLookup[obj.Id].FirstOrDefault() ?? string.Empty;

                    // -------------------------
                    // EXTENSIONS
                    // -------------------------
                    obj.IsExtensionMissing = ObjectExtensionIsMissing(obj.IsExtensionMissing, obj.Type, model.QlikPlatform);
                }
                catch (Exception ex)
                {
                    // The error is recorded and processing continues with the next object.
                    model.CollectorErrors.Add(ErrorCollector.CollectError(obj,
                            ex.Message, ex, nameof(Analyze)));
                }
            }
        }

        /// <summary>
        /// Listbox and combobox in Data platform are handled natively and should not be checked for extension
        /// </summary>
        private static bool ObjectExtensionIsMissing(bool isMissing, string vizType, QlikPlatform platform)
        {
            if (isMissing && platform == QlikPlatform.Data)
            {
                // A prefix match also covers type names that only begin with "listbox" or
                // "combobox".
                if (vizType.StartsWith("listbox") || vizType.StartsWith("combobox"))
                {
                    return false;
                }
            }
            return isMissing;
        }
    }
}

/*
 * Maps a VariableMeta to a display or export view, both flattening referenced fields, functions,
 * measures and variables into sorted comma-separated name lists.
 */
using Ixlalix.Service.ViewModels.Export;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Service.Mapping;

public static class MapVariableExt
{
    public static VariableViewModel ToView(this VariableMeta meta)
    {
        var view = meta.ToViewBase<VariableViewModel>();

        view.CheckResult = meta.CheckResult;
        view.Def = meta.Def;
        view.DefColored = meta.DefColored;
        view.DefExpanded = meta.DefExpanded;
        view.DefExpandedColored = meta.DefExpandedColored;
        view.Description = meta.Description;
        // ToList maps the identifiers at once, unlike the deferred Select calls in the other
        // mappers.
        view.ExpressionIdentifiers = meta.ExpressionIdentifiers.Select(x => x.ToView()).ToList();
        // Names are sorted ascending with the default string comparer, then joined with ", ";
        // fields Sales and Amount give "Amount, Sales", and no fields give an empty string.
        view.FieldNames = string.Join(", ", meta.Fields.Select(x => x.Name).OrderBy(x => x));
        view.FunctionNames = string.Join(", ", meta.Functions.Select(x => x.Name).OrderBy(x => x));
        view.IsScriptCreated = meta.IsScriptCreated;
        view.MeasureNames = string.Join(", ", meta.Measures.Select(x => x.Label).OrderBy(x => x));
        view.Name = meta.Name;
        // Both parsing strategies are joined with "::", e.g. A and B give "A::B".
        view.ParsingStrategy = $"{meta.ParsedElements.DefParsingStrategy}::{meta.ParsedElements.ExpandedDefParsingStrategy}";
        view.UseCount = meta.UseCount;
        view.VariableNames = string.Join(", ", meta.Variables.Select(x => x.Name).OrderBy(x => x));

        return view;
    }

    /// <summary>
    /// Leaves out the colored and expanded-colored definitions, description, expression identifiers
    /// and parsing strategy, and adds the meta id as a string.
    /// </summary>
    public static ExportVariableViewModel ToExportView(this VariableMeta meta) =>
    new ExportVariableViewModel
    {
        CheckResult = meta.CheckResult,
        Def = meta.Def,
        DefExpanded = meta.DefExpanded,
        FieldNames = string.Join(", ", meta.Fields.Select(x => x.Name).OrderBy(x => x)),
        FunctionNames = string.Join(", ", meta.Functions.Select(x => x.Name).OrderBy(x => x)),
        IsScriptCreated = meta.IsScriptCreated,
        MeasureNames = string.Join(", ", meta.Measures.Select(x => x.Label).OrderBy(x => x)),
        MetaId = meta.MetaId.Id.ToString(),
        Name = meta.Name,
        UseCount = meta.UseCount,
        VariableNames = string.Join(", ", meta.Variables.Select(x => x.Name).OrderBy(x => x))
    };
}

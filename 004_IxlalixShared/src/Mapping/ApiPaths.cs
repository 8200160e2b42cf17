using System;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;

namespace Ixlalix.Shared.Mapping
{
    /// <summary>
    /// Path helpers for IXLALIX API endpoints.
    /// </summary>
    public class ApiPaths
    {
        /// <summary>
        /// Builds the API shaping URL for a given ViewModel type and collector ID.
        /// Maps ViewModel types to their corresponding API endpoint routes.
        /// </summary>
        /// <param name="type">The Type of the ViewModel (e.g., typeof(AppInfoViewModel))</param>
        /// <param name="collectorId">The collector ID</param>
        /// <returns>The shaping API URL, or null if the ViewModel type is not recognized</returns>
        /// <example>
        /// GetViewUrl(typeof(AppInfoViewModel), "Personal - Sales Dashboard - 20260417 151749")
        /// returns "/api/v1/collectors/Personal%20-%20Sales%20Dashboard%20-%2020260417%20151749/views/appinfo"
        /// </example>
        public static string GetViewUrl(Type type, string collectorId)
        {
            // collectorId is escaped as a single path segment. Ids containing spaces, as in the example, or
            // other reserved URL characters are percent-encoded.
            string baseUrl = $"/api/v1/collectors/{Uri.EscapeDataString(collectorId ?? string.Empty)}/views";

            // Matching uses only the short type name, without its namespace. Any other type with
            // the same name gets the same route.
            return type.Name switch
            {
                nameof(ActionViewModel) => $"{baseUrl}/actions",
                nameof(AnalysisFlagViewModel) => $"{baseUrl}/flags",
                nameof(AppInfoViewModel) => $"{baseUrl}/appinfo",
                nameof(BookmarkViewModel) => $"{baseUrl}/bookmarks",
                nameof(CalcTimeViewModel) => $"{baseUrl}/calctimes",
                nameof(CollectorErrorViewModel) => $"{baseUrl}/errors",
                nameof(DimensionViewModel) => $"{baseUrl}/dimensions",
                nameof(ExpressionViewModel) => $"{baseUrl}/expressions",
                nameof(ExtensionViewModel) => $"{baseUrl}/extensions",
                nameof(FieldViewModel) => $"{baseUrl}/fields",
                nameof(FunctionViewModel) => $"{baseUrl}/functions",
                nameof(LineageCollectionViewModel) => $"{baseUrl}/lineage",
                nameof(KpiViewModel) => $"{baseUrl}/kpi",
                nameof(KeyViewModel) => $"{baseUrl}/keys",
                nameof(MetaCountView) => $"{baseUrl}/metacounts",
                nameof(MemoryMeta) => $"{baseUrl}/memory",
                nameof(TableViewModel) => $"{baseUrl}/tables",
                nameof(TableFieldView) => $"{baseUrl}/tablefields",
                nameof(ScriptViewModel) => $"{baseUrl}/script",
                nameof(ScriptLogViewModel) => $"{baseUrl}/scriptlog",
                nameof(ScriptLogAnalysis) => $"{baseUrl}/scriptloganalysis",
                nameof(SheetViewModel) => $"{baseUrl}/sheets",
                nameof(SheetExpressionViewModel) => $"{baseUrl}/sheetexpressions",
                nameof(VariableViewModel) => $"{baseUrl}/variables",
                nameof(VizObjectViewModel) => $"{baseUrl}/vizobjects",
                nameof(VizObjectDeepViewModel) => $"{baseUrl}/vizobjects?deep=true",
                _ => null
            };
        }
    }
}

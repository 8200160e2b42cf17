using System;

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
        /// returns "/api/v1/collectors/Personal - Sales Dashboard - 20260417 151749/views/appinfo"
        /// </example>
        public static string GetViewUrl(Type type, string collectorId)
        {
            // collectorId is inserted unescaped. Ids containing spaces, as in the example, or
            // other reserved URL characters go into the path as they are.
            string baseUrl = $"/api/v1/collectors/{collectorId}/views";

            // Matching uses only the short type name, without its namespace. Any other type with
            // the same name gets the same route.
            return type.Name switch
            {
                nameof(Ixlalix.Shared.Model.Views.ActionViewModel) => $"{baseUrl}/actions",
                nameof(Ixlalix.Shared.Model.Views.AnalysisFlagViewModel) => $"{baseUrl}/flags",
                nameof(Ixlalix.Shared.Model.Views.AppInfoViewModel) => $"{baseUrl}/appinfo",
                nameof(Ixlalix.Shared.Model.Views.BookmarkViewModel) => $"{baseUrl}/bookmarks",
                nameof(Ixlalix.Shared.Model.Views.CalcTimeViewModel) => $"{baseUrl}/calctimes",
                nameof(Ixlalix.Shared.Model.Views.CollectorErrorViewModel) => $"{baseUrl}/errors",
                nameof(Ixlalix.Shared.Model.Views.DimensionViewModel) => $"{baseUrl}/dimensions",
                nameof(Ixlalix.Shared.Model.Views.ExpressionViewModel) => $"{baseUrl}/expressions",
                nameof(Ixlalix.Shared.Model.Views.ExtensionViewModel) => $"{baseUrl}/extensions",
                nameof(Ixlalix.Shared.Model.Views.FieldViewModel) => $"{baseUrl}/fields",
                nameof(Ixlalix.Shared.Model.Views.FunctionViewModel) => $"{baseUrl}/functions",
                nameof(Ixlalix.Shared.Model.Views.LineageCollectionViewModel) => $"{baseUrl}/lineage",
                nameof(Ixlalix.Shared.Model.Views.KpiViewModel) => $"{baseUrl}/kpi",
                nameof(Ixlalix.Shared.Model.Views.KeyViewModel) => $"{baseUrl}/keys",
                nameof(Ixlalix.Shared.Model.Views.MetaCountView) => $"{baseUrl}/metacounts",
                nameof(Ixlalix.Shared.Model.Views.MemoryMeta) => $"{baseUrl}/memory",
                nameof(Ixlalix.Shared.Model.Views.TableViewModel) => $"{baseUrl}/tables",
                nameof(Ixlalix.Shared.Model.Views.TableFieldView) => $"{baseUrl}/tablefields",
                nameof(Ixlalix.Shared.Model.Views.ScriptViewModel) => $"{baseUrl}/script",
                nameof(Ixlalix.Shared.Model.Views.ScriptLogViewModel) => $"{baseUrl}/scriptlog",
                nameof(Ixlalix.Shared.Model.Views.ScriptLogAnalysis) => $"{baseUrl}/scriptloganalysis",
                nameof(Ixlalix.Shared.Model.Views.SheetViewModel) => $"{baseUrl}/sheets",
                nameof(Ixlalix.Shared.Model.Views.SheetExpressionViewModel) => $"{baseUrl}/sheetexpressions",
                nameof(Ixlalix.Shared.Model.Views.VariableViewModel) => $"{baseUrl}/variables",
                nameof(Ixlalix.Shared.Model.Views.VizObjectViewModel) => $"{baseUrl}/vizobjects",
                nameof(Ixlalix.Shared.Model.Views.VizObjectDeepViewModel) => $"{baseUrl}/vizobjects?deep=true",
                _ => null
            };
        }
    }
}

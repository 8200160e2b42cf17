/*
 * Carries a list of lineage entries, an error string, and a constant text for denied access.
 */
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.Extended
{
    public class LineageCollection
    {
        public const string ErrorLineageAccessDenied = "LineageAccessDenied";

        public string Error { get; set; } = "";

        public List<LineageMeta> LineageMetas { get; set; } = new List<LineageMeta>();
    }
}

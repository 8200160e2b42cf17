/*
 * Holds a reduced expression record. IsChartFilter is true only when PropertyLocation is exactly
 * "Chart Filter", case included, so "chart filter" gives false.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Extensions;

namespace Ixlalix.Shared.ViewModels
{
    public class ExpressionMiniViewModel
    {
        public string   Label               { get; set; } = "";
        public string   Def                 { get; set; } = "";
        public bool     IsMasterMeasure     { get; set; }
        public string PropertyLocation { get; set; } = "";
        public bool IsChartFilter => PropertyLocation == "Chart Filter";
    }
}

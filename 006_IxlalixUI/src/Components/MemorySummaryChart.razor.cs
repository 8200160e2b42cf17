using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Resources.Pages.Analyze;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Charts;

namespace Ixlalix.UI.Components
{
    /// <summary>
    /// Memory Bar Chart
    /// Display memory used and unused in a single bar
    /// </summary>
    public partial class MemorySummaryChart : ComponentBase
    {
        /// <summary>
        /// Id of the collector whose analysis will be accessed
        /// </summary>
        [Parameter]
        public string CollectorId { set; get; }

        private bool _loaded = false;
        private KpiViewModel _memSummary;
        public List<MemBarChartData> DataSource;

        [Inject]
        private IAnalysisService? _analysisSvc { get; set; }

        /// <summary>
        /// A bar of the memory chart
        /// </summary>
        public class MemBarChartData
        {
            public string X { get; set; }
            public double Used { get; set; }
            public double Unused { get; set; }
        }

        /// <summary>
        /// Legend string of used memory
        /// </summary>
        private string LegendUsed()
        {
            // Assumes DataSource has been built; the cast drops any fraction of a byte.
            return Formatter.ToBytesString((long)DataSource[0].Used) + " = " + PageAnalysis.Label_Used;
        }

        /// <summary>
        /// Legend string of unused memory
        /// </summary>
        private string LegendUnused()
        {
            return Formatter.ToBytesString((long)DataSource[0].Unused) + " = " + PageAnalysis.Label_Unused;
        }

        /// <summary>
        /// Label showing the data model size
        /// </summary>
        private string MemoryLabel()
        {
            return PageAnalysis.Label_DataModel + " " + Formatter.ToBytesString(_memSummary.DataModelSize);
        }

        /// <summary>
        /// Load the memory summary and build the chart data
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Only the first KPI row is used; if the view returns none, the chart stays unloaded.
            _memSummary = (await _analysisSvc.GetViewAsync<KpiViewModel>(CollectorId)).FirstOrDefault();
            if (_memSummary == null) return;
            // A single bar: used = model size minus unused field size, e.g. 500 MB model with 120
            // MB unused gives 380 MB used and 120 MB unused.
            DataSource = new List<MemBarChartData>
            {
                new ()
                {
                    X = PageAnalysis.Header_MemoryConsumption,
                    Used = _memSummary.DataModelSize - _memSummary.UnusedFieldSize,
                    Unused = _memSummary.UnusedFieldSize
                }
            };

            // The markup can check this flag so the legends and label are not built before
            // DataSource and _memSummary exist.
            _loaded = true;
        }
    }
}

/*
 * Holds one analysis flag for export as plain string fields plus a numeric Impact that starts at
 * 0. The base constructor stamps the product version on each instance.
 */
namespace Ixlalix.Service.ViewModels.Export
{
    public class ExportAnalysisFlagViewModel : ExportBaseViewModel
    {

       public ExportAnalysisFlagViewModel():base()
        {
            
        }

        public string Flag { get; set; }

        public string Category { get; set; }

        public string Label { get; set; }

        public string Description { get; set; }

        public long Impact { get; set; } = 0;

        public string RefObjectType { get; set; }

        public string RefMetaId { get; set; }

        public string Level { get; set; }
    }

}

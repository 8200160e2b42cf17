/*
 * Holds application details for export. Reload and publish times are kept as preformatted strings,
 * and file size is a double. Name carries Obsolete, so any code reading or setting it gets a
 * compiler warning.
 */
using System;

namespace Ixlalix.Service.ViewModels.Export
{
    public class ExportAppInfoViewModel : ExportBaseViewModel
    {

        public ExportAppInfoViewModel():base()
        {
        }


        public string AppId { get; set; }
        [Obsolete]
        public string Name { get; set; }

        public string Title { get; set; }

        public double FileSize { get; set; }

        public string LastReloadTime { get; set; }

        public string StateNames { get; set; }

        public bool HasSectionAccess { get; set; }

        public bool Published { get; set; }

        public string PublishTime { get; set; } 


    }
}

/*
 * Holds one bookmark for export. Id, Title and CreationDate default to empty strings and both
 * flags default to false, so they hold values even when never assigned. SelectionFields,
 * OwnerName, Description and SheetName start as null.
 */
namespace Ixlalix.Service.ViewModels.Export
{
    public class ExportBookmarkViewModel : ExportBaseViewModel
    {

        public ExportBookmarkViewModel():base()
        {
        }

        public string Id { get; set; } = string.Empty;

        public string Title { get; set; } = string.Empty;

        public string SelectionFields { get; set; }

        public string CreationDate { get; set; } = string.Empty;

        public bool Published { get; set; } = false;

        public bool Approved { get; set; } = false;

        public string OwnerName { get; set; }

      
        public string Description { get; set; }
        public string SheetName { get; set; }
    }




}

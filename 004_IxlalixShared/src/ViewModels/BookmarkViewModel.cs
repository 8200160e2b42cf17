/*
 * Describes one bookmark for the bookmark grid, built on the shared meta base. Name attributes set
 * the column labels, and the FlagDetail group tags the id, title, selection fields, expression
 * search and owner.
 */
using Ixlalix.Shared.Model.Base;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels
{
    /// <summary>
    /// Bookmark grid: description, selection summary (<c>FlagDetail</c> two-line), search.
    /// </summary>
    public class BookmarkViewModel:MetaBaseViewModel
    {
        [Display(Name = "Description")]
        public string Description { get; set; }

        // Sheet that should activate this bookmark if activated
        [Display(Name = "SheetName")]
        public string SheetName { get; set; }

        [Display(GroupName = "FlagDetail")]
        public string Id { get; set; } = "";

        [Display(Name = "Title", GroupName = "FlagDetail")]
        public string Title { get; set; } = "";

        [Display(Name = "Selection Fields", GroupName = "FlagDetail")]
        public string SelectionFields { get; set; }

        /// <summary>
        /// The property is named TextSearch, but its label reads Expression Search.
        /// </summary>
        [Display(Name = "Expression Search", GroupName = "FlagDetail")]
        public string TextSearch { get; set; } = "";

        public bool Published { get; set; }

        public bool Approved { get; set; }

        [Display(Name = "Owner", GroupName = "FlagDetail")] 
        public string OwnerName { get; set; }

        /// <summary>
        /// Kept as a string, not a DateTime, and starts empty.
        /// </summary>
        public string CreationDate { get; set; } = "";
    }
}

/*
 * Carries one action's details for display. Every property is tagged with the FlagDetail display
 * group, so all of them are shown together, beside the members inherited from MetaBaseViewModel.
 */
using Ixlalix.Shared.Extensions;
using System;
using System.ComponentModel.DataAnnotations;

namespace Ixlalix.Shared.ViewModels
{
    public class ActionViewModel : MetaBaseViewModel
    {
        /// <summary>
        /// ObjectName is labelled "Location", and the extended format attribute passes it the name
        /// "SheetId".
        /// </summary>
        [Display(Name = "Location", GroupName = "FlagDetail")]
        [DisplayFormatExt(SheetId = "SheetId")]
        public string ObjectName { get; set; }
        [Display(GroupName = "FlagDetail")]
        public string Label { get; set; }
        [Display(GroupName = "FlagDetail")]
        public string Type { get; set; }
        [Display(GroupName = "FlagDetail")]
        public int Sequence { get; set; }
        [Display(GroupName = "FlagDetail")]
        public string Bookmark { get; set; }
        [Display(GroupName = "FlagDetail")]
        public string Field { get; set; }
        [Display(GroupName = "FlagDetail")]
        public string Variable { get; set; }
    }
}

/*
 * Holds app-level scalars for a flag's context view, on top of the shared meta base. Members
 * tagged with the FlagDetail display group are set apart from the plain data members.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Base;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;

namespace Ixlalix.Shared.ViewModels
{
    /// <summary>
    /// App-level scalars for flag context partial (size, reload, publish).
    /// </summary>
    public class AppInfoViewModel:MetaBaseViewModel
    {
        /// <summary>
        /// This string and the others without an initializer start as null, unlike SpaceOrStream
        /// and Owner, which start empty, so callers should check them before formatting.
        /// </summary>
        public string AppId { get; set; } 

        public string Name { get; set; }
        
        [Display(GroupName = "FlagDetail")]
        public string Title { get; set; }

        public string SpaceOrStream { get; set; } = "";

        public string Owner { get; set; } = "";

        public string Description { get; set; }

        [Display(GroupName = "FlagDetail")]
        public string Thumbnail { get; set; }

        public string Tags { get; set; }

        public double FileSize { get; set; }
        
        [Display(GroupName = "FlagDetail")]
        public string LastReloadTime { get; set; }
        
        public string StateNames { get; set; }

        public bool HasSectionAccess { get; set; }

        [Display(GroupName = "FlagDetail")]
        public bool Published { get; set; }

        [Display(GroupName = "FlagDetail")]
        public string PublishTime { get; set; }

        public string HubUrl { get; set; }
        
        public bool HasSyntheticKey { get; set; }
        
        public bool HasCircularReference { get; set; }

        // Data model size in bytes; -1 when not set.
        public long StaticByteSize { get; set; } = -1;

        // Theme rendering the app's visualizations.
        [Display(GroupName = "FlagDetail")]
        public string Theme { get; set; }

        public bool ThemeIsMissing { get; set; }

        /// <summary>
        /// Defaults to 0, not to the -1 used by StaticByteSize, so zero here can also mean the
        /// value was never set.
        /// </summary>
        public long ReloadPeakMemoryBytes { get; set; }
        
        /// <summary>
        /// Has no initializer, so it stays null until it is assigned.
        /// </summary>
        public AppOpenProgressData OpenData { get; set; }

    }
}

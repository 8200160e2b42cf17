using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Apps;
using Ixlalix.Shared.Model.Base;
using System;
using System.Collections.Generic;

namespace Ixlalix.Shared.Model.Extended
{
    /// <summary>
    /// Metadata for the app itself. Its visibility is fixed to App, so every visibility filter
    /// keeps it.
    /// </summary>
    public class AppInfoMeta : MetaBase, IAppInfoMetaBase
    {
        public const string DEFAULT_THUMBNAIL = "default"; // This is the default thumbnail provided with the app, i.e. custom app thumbnail is not defined
        public override MetaItemVisibility ItemVisibility 
        {
            get { 	return MetaItemVisibility.App; }
            set { } // It is not allowed to set the visibility of an App, it is always App
        }

        [FlagRuleProperty("AppId")]
        public string AppId { get; set; }
        public string Name { get; set; }
        [FlagRuleProperty("Title")]
        public string Title { get; set; }
        [FlagRuleProperty("Description")]
        public string Description { get; set; }
        public string LastReloadTime { get; set; }
        public string PublishTime { get; set; }
        public IEnumerable<string> StateNames { get; set; } // Named States of the app
        [FlagRuleProperty("State Names")]
        public string StateNamesString => String.Join(", ", StateNames ?? Array.Empty<string>()); // Named States concatenated in a single string, comma separated
        [FlagRuleProperty("Has Section Access")]
        public bool HasSectionAccess { get; set; }
        [FlagRuleProperty("Published", GlobalName ="App Published")]
        public bool Published { get; set; }
        public string QlikEngineVersion { get; set; }
        [FlagRuleProperty("Thumbnail")]
        public string Thumbnail { get; set; }
        public string HubUrl { get; set; }
        [FlagRuleProperty("Theme")]
        public string Theme { get; set; } // Theme of the app, if any. If no theme is set, this property will be null. De default theme is not returned by the Qlik Engine APIs
        public bool ThemeIsMissing { get; set; } = false; // Indicates if the theme specified in the app is missing, i.e. not included in the json file
        /// <summary>
        /// Stays -1 until assigned.
        /// </summary>
        public double FileSize { get; set; } = -1;
        public long ReloadPeakMemoryBytes { get; set; }
        public AppOpenProgressData OpenData {  get; set; }
        [FlagRuleProperty("Space or Stream", GlobalName = "App Space or Stream")]
        public string SpaceOrStream { get; set; } = "";
        [FlagRuleProperty("Owner", GlobalName = "App Owner")]
        public string Owner { get; set; } = "";
        [FlagRuleProperty("Has Synthetic Key")]
        public bool HasSyntheticKey { get; set; } = false;
        [FlagRuleProperty("Has Circular Reference")]
        public bool HasCircularReference { get; set; } = false;
        [FlagRuleProperty("App Memory Size")]
        public long StaticByteSize { get; set; } = -1; // Memory size for app data and related structures, in bytes 
        [FlagRuleProperty("Tags", GlobalName = "App Tags")]
        public string[] Tags { get; set; }
    }
}

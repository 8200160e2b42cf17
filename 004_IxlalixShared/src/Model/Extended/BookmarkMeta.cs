using Ixlalix.Shared.Converters;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Base;
using System.Collections.Generic;
using System.Text.Json.Serialization;

#nullable enable

namespace Ixlalix.Shared.Model.Extended
{
    /// <summary>
    /// Metadata for a bookmark. Both name properties return its Title.
    /// </summary>
    public class BookmarkMeta : MetaBase, IBookmarkMetaBase
    {
        public override string MetaName => Title;
        public override string CommonName => Title;
        public string Id { get; set; } = ""; // Id of the bookmark in the app. May be equal to QMetaId but it is not guaranteed
        [FlagRuleProperty("Title")]
        public string Title { get; set; } = ""; // Title of the bookmark, as specified by the app owner
        [FlagRuleProperty("Descritption")]
        public string Description { get; set; } = ""; // Description of the bookmark, as specified by the app owner
        public string CreationDate { get; set; } = "";
        public string[]? SelectionFields { get; set; } // List of all fields used in the selection part of the bookmark
        public string[]? TextSearch { get; set; } // List of any text searches made inside fields, as object structure
        [FlagRuleProperty("Published")]
        public bool Published { get; set; } // Qlik Sense bookmark Qucik publish flag. True means published.
        public bool Approved { get; set; } // Qlik Sense bookmark Base/Community flag. True means the bookmark belongs to the Base Bookmarks section
        [FlagRuleProperty("Owner")]
        public string? OwnerName { get; set; }
        [JsonConverter(typeof(EnumConvertor<MetaItemVisibility>))]
        public override MetaItemVisibility ItemVisibility
        {
            // Published and Approved give Base; Published only gives Community; unpublished gives
            // Private, whatever Approved is.
            get {
                if (Published && Approved)
                {
                    return MetaItemVisibility.Base;
                }
                if (Published && !Approved)
                {
                    return MetaItemVisibility.Community;
                }
                return MetaItemVisibility.Private;

            }
            set { } // It is not allowed to set the visibility of a BookMark directly. It is a calculated property, based on Published and Approved flags.
        }
        public string? SheetId { get; set; } // Id of the containing sheet
        [FlagRuleProperty("Sheet Name")]
        public string? SheetName { get; set; } // Name of the containing sheet
    }
}

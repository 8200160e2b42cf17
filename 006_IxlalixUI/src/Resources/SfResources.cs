/*
 * Supplies display strings through read-only static properties, each of which calls
 * ResourceManager.GetString with one hard-coded key and the shared resourceCulture value. Nothing
 * is cached: every read of a property performs a new lookup, so a change to resourceCulture
 * affects the next read of any property here. Every key literal below is spelled exactly like the
 * name of the property that passes it. Callers therefore refer to a text by member name, while the
 * resources must hold an entry under that same literal. All getters follow the same single-call
 * pattern and do not depend on one another, so they can be read in any order.
 */
namespace Ixlalix.UI.Resources;

public partial class SfResources
{
    /// <summary>
    /// Static and read-only, with no setter. The returned text can change only through the resource
    /// entry or through resourceCulture, never by assignment to the property.
    /// </summary>
    public static string DocumentEditor_FirstLine
    {
        // The getter returns whatever GetString yields for this key and culture. It does not check
        // the result or substitute a default, so any caller that needs a non-empty label has to
        // handle the case where no entry exists.
        get { return ResourceManager.GetString("DocumentEditor_FirstLine", resourceCulture); }
    }

    /// <summary>
    /// This is a separate key from DocumentEditor_FirstLine, even though the names share a prefix.
    /// Neither value is built from the other, so each needs its own resource entry.
    /// </summary>
    public static string DocumentEditor_FirstLineIndent
    {
        // The lookup key is the string literal, not the property name. Renaming the property
        // leaves this key unchanged. Changing only the literal makes the getter look for a
        // different entry.
        get { return ResourceManager.GetString("DocumentEditor_FirstLineIndent", resourceCulture); }
    }

    /// <summary>
    /// This property and DocumentEditor_FirstPageHeader are two independent lookups. A resource set
    /// that defines one of them does not supply the other.
    /// </summary>
    public static string DocumentEditor_FirstPageFooter
    {
        get { return ResourceManager.GetString("DocumentEditor_FirstPageFooter", resourceCulture); }
    }

    /// <summary>
    /// This getter follows the same one-call pattern as its neighbours: one key, the shared
    /// resourceCulture, and a fresh lookup on every read.
    /// </summary>
    public static string DocumentEditor_FirstPageHeader
    {
        get { return ResourceManager.GetString("DocumentEditor_FirstPageHeader", resourceCulture); }
    }

    /// <summary>
    /// This value is read on every access. When several labels are shown together, each is resolved
    /// separately at the moment it is read.
    /// </summary>
    public static string DocumentEditor_FixedColumnWidth
    {
        get { return ResourceManager.GetString("DocumentEditor_FixedColumnWidth", resourceCulture); }
    }

    public static string DocumentEditor_FollowNumberWith
    {
        get { return ResourceManager.GetString("DocumentEditor_FollowNumberWith", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Font, DocumentEditor_FontColor and DocumentEditor_FontStyle are three
    /// distinct keys. Reading one of them does not cause the others to be looked up.
    /// </summary>
    public static string DocumentEditor_Font
    {
        get { return ResourceManager.GetString("DocumentEditor_Font", resourceCulture); }
    }

    /// <summary>
    /// The literal matches the property name exactly, including the capital C, and that literal is
    /// the name the resource entry is found under.
    /// </summary>
    public static string DocumentEditor_FontColor
    {
        get { return ResourceManager.GetString("DocumentEditor_FontColor", resourceCulture); }
    }

    /// <summary>
    /// The getter does no formatting and no concatenation, so the text comes back exactly as stored
    /// for the active culture.
    /// </summary>
    public static string DocumentEditor_FontStyle
    {
        get { return ResourceManager.GetString("DocumentEditor_FontStyle", resourceCulture); }
    }

    public static string DocumentEditor_Footer
    {
        get { return ResourceManager.GetString("DocumentEditor_Footer", resourceCulture); }
    }

    /// <summary>
    /// The text is retrieved with the same resourceCulture value as every other property here, so
    /// all labels read at one time share that culture.
    /// </summary>
    public static string DocumentEditor_Footnotes
    {
        get { return ResourceManager.GetString("DocumentEditor_Footnotes", resourceCulture); }
    }

    public static string DocumentEditor_ForEast
    {
        get { return ResourceManager.GetString("DocumentEditor_ForEast", resourceCulture); }
    }

    public static string DocumentEditor_Format
    {
        get { return ResourceManager.GetString("DocumentEditor_Format", resourceCulture); }
    }

    public static string DocumentEditor_Formatting
    {
        get { return ResourceManager.GetString("DocumentEditor_Formatting", resourceCulture); }
    }

    /// <summary>
    /// This key is one of the longer literals, but it is passed as a single key. The getter treats
    /// the name as opaque and does not split it into segments.
    /// </summary>
    public static string DocumentEditor_FormattingRestrictions
    {
        get { return ResourceManager.GetString("DocumentEditor_FormattingRestrictions", resourceCulture); }
    }

    public static string DocumentEditor_FormatType
    {
        get { return ResourceManager.GetString("DocumentEditor_FormatType", resourceCulture); }
    }

    public static string DocumentEditor_FormFieldsOnly
    {
        get { return ResourceManager.GetString("DocumentEditor_FormFieldsOnly", resourceCulture); }
    }

    public static string DocumentEditor_FromEdge
    {
        get { return ResourceManager.GetString("DocumentEditor_FromEdge", resourceCulture); }
    }

    /// <summary>
    /// This getter has no parameters, so callers cannot override the culture per call. Only
    /// resourceCulture controls which localized entry is chosen.
    /// </summary>
    public static string DocumentEditor_General
    {
        get { return ResourceManager.GetString("DocumentEditor_General", resourceCulture); }
    }

    public static string DocumentEditor_GoTo
    {
        get { return ResourceManager.GetString("DocumentEditor_GoTo", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Hanging and DocumentEditor_HangingIndent are two separate entries with no
    /// relation between them.
    /// </summary>
    public static string DocumentEditor_Hanging
    {
        get { return ResourceManager.GetString("DocumentEditor_Hanging", resourceCulture); }
    }

    /// <summary>
    /// The key is resolved independently of DocumentEditor_Hanging. A resource set must define both
    /// keys for both labels to be found.
    /// </summary>
    public static string DocumentEditor_HangingIndent
    {
        get { return ResourceManager.GetString("DocumentEditor_HangingIndent", resourceCulture); }
    }

    public static string DocumentEditor_Header
    {
        get { return ResourceManager.GetString("DocumentEditor_Header", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Heading, the numbered DocumentEditor_Heading1 to DocumentEditor_Heading9 and
    /// DocumentEditor_Headings are all separate keys. The unnumbered key is not a base that the
    /// numbered ones build on.
    /// </summary>
    public static string DocumentEditor_Heading
    {
        get { return ResourceManager.GetString("DocumentEditor_Heading", resourceCulture); }
    }

    /// <summary>
    /// The heading series is written out as nine fixed properties, not as one lookup that takes an
    /// index. A caller wanting level 3 reads DocumentEditor_Heading3, which passes
    /// "DocumentEditor_Heading3". A tenth level would need its own property and its own resource
    /// entry.
    /// </summary>
    public static string DocumentEditor_Heading1
    {
        get { return ResourceManager.GetString("DocumentEditor_Heading1", resourceCulture); }
    }

    /// <summary>
    /// The digit is part of the literal, so this property always looks up the level-2 key. Nothing
    /// here maps a runtime number to a key.
    /// </summary>
    public static string DocumentEditor_Heading2
    {
        get { return ResourceManager.GetString("DocumentEditor_Heading2", resourceCulture); }
    }

    public static string DocumentEditor_Heading3
    {
        get { return ResourceManager.GetString("DocumentEditor_Heading3", resourceCulture); }
    }

    public static string DocumentEditor_Heading4
    {
        get { return ResourceManager.GetString("DocumentEditor_Heading4", resourceCulture); }
    }

    /// <summary>
    /// This property follows the same pattern as the other numbered headings, with its digit fixed
    /// in both the property name and the key.
    /// </summary>
    public static string DocumentEditor_Heading5
    {
        get { return ResourceManager.GetString("DocumentEditor_Heading5", resourceCulture); }
    }

    public static string DocumentEditor_Heading6
    {
        get { return ResourceManager.GetString("DocumentEditor_Heading6", resourceCulture); }
    }

    public static string DocumentEditor_Heading7
    {
        get { return ResourceManager.GetString("DocumentEditor_Heading7", resourceCulture); }
    }

    public static string DocumentEditor_Heading8
    {
        get { return ResourceManager.GetString("DocumentEditor_Heading8", resourceCulture); }
    }

    /// <summary>
    /// This is the highest numbered heading property here. The series stops at 9 because no
    /// property exists beyond DocumentEditor_Heading9.
    /// </summary>
    public static string DocumentEditor_Heading9
    {
        get { return ResourceManager.GetString("DocumentEditor_Heading9", resourceCulture); }
    }

    /// <summary>
    /// The plural key is distinct from DocumentEditor_Heading. The two are not derived from each
    /// other by adding or dropping a trailing s.
    /// </summary>
    public static string DocumentEditor_Headings
    {
        get { return ResourceManager.GetString("DocumentEditor_Headings", resourceCulture); }
    }

    public static string DocumentEditor_Height
    {
        get { return ResourceManager.GetString("DocumentEditor_Height", resourceCulture); }
    }

    /// <summary>
    /// This long key is passed verbatim. Any difference in spelling between the literal and the
    /// resource entry means the intended entry is not the one looked up.
    /// </summary>
    public static string DocumentEditor_HighlightTheRegionsICanEdit
    {
        get { return ResourceManager.GetString("DocumentEditor_HighlightTheRegionsICanEdit", resourceCulture); }
    }

    public static string DocumentEditor_Hyperlink
    {
        get { return ResourceManager.GetString("DocumentEditor_Hyperlink", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Ignore and DocumentEditor_IgnoreAll are looked up independently. The second
    /// is not composed from the first.
    /// </summary>
    public static string DocumentEditor_Ignore
    {
        get { return ResourceManager.GetString("DocumentEditor_Ignore", resourceCulture); }
    }

    public static string DocumentEditor_IgnoreAll
    {
        get { return ResourceManager.GetString("DocumentEditor_IgnoreAll", resourceCulture); }
    }

    public static string DocumentEditor_Indentation
    {
        get { return ResourceManager.GetString("DocumentEditor_Indentation", resourceCulture); }
    }

    /// <summary>
    /// The left and right indent labels, here and in DocumentEditor_IndentFromRight, are separate
    /// entries with mirrored names.
    /// </summary>
    public static string DocumentEditor_IndentFromLeft
    {
        get { return ResourceManager.GetString("DocumentEditor_IndentFromLeft", resourceCulture); }
    }

    public static string DocumentEditor_IndentFromRight
    {
        get { return ResourceManager.GetString("DocumentEditor_IndentFromRight", resourceCulture); }
    }

    public static string DocumentEditor_IndentsAndSpacing
    {
        get { return ResourceManager.GetString("DocumentEditor_IndentsAndSpacing", resourceCulture); }
    }

    public static string DocumentEditor_Information
    {
        get { return ResourceManager.GetString("DocumentEditor_Information", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Insert and the InsertAbove, InsertBelow, InsertLeft, InsertRight,
    /// InsertHyperlink and InsertTable properties each resolve their own key. None of them prefixes
    /// or reuses the value of DocumentEditor_Insert.
    /// </summary>
    public static string DocumentEditor_Insert
    {
        get { return ResourceManager.GetString("DocumentEditor_Insert", resourceCulture); }
    }

    public static string DocumentEditor_InsertAbove
    {
        get { return ResourceManager.GetString("DocumentEditor_InsertAbove", resourceCulture); }
    }

    public static string DocumentEditor_InsertBelow
    {
        get { return ResourceManager.GetString("DocumentEditor_InsertBelow", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Inserted is a separate key from DocumentEditor_Insert, even though the names
    /// differ by only two letters.
    /// </summary>
    public static string DocumentEditor_Inserted
    {
        get { return ResourceManager.GetString("DocumentEditor_Inserted", resourceCulture); }
    }

    public static string DocumentEditor_InsertHyperlink
    {
        get { return ResourceManager.GetString("DocumentEditor_InsertHyperlink", resourceCulture); }
    }

    public static string DocumentEditor_InsertLeft
    {
        get { return ResourceManager.GetString("DocumentEditor_InsertLeft", resourceCulture); }
    }

    public static string DocumentEditor_InsertRight
    {
        get { return ResourceManager.GetString("DocumentEditor_InsertRight", resourceCulture); }
    }

    /// <summary>
    /// Like every getter here, this one calls GetString each time it is read, so repeated reads
    /// within one rendering pass repeat the lookup.
    /// </summary>
    public static string DocumentEditor_InsertTable
    {
        get { return ResourceManager.GetString("DocumentEditor_InsertTable", resourceCulture); }
    }

    public static string DocumentEditor_Inset
    {
        get { return ResourceManager.GetString("DocumentEditor_Inset", resourceCulture); }
    }

    public static string DocumentEditor_Instances
    {
        get { return ResourceManager.GetString("DocumentEditor_Instances", resourceCulture); }
    }

    /// <summary>
    /// The getter only returns text. It makes no decision about whether anything is invalid.
    /// </summary>
    public static string DocumentEditor_InvalidFile
    {
        get { return ResourceManager.GetString("DocumentEditor_InvalidFile", resourceCulture); }
    }

    public static string DocumentEditor_Italic
    {
        get { return ResourceManager.GetString("DocumentEditor_Italic", resourceCulture); }
    }

    public static string DocumentEditor_ItemsInDropDownList
    {
        get { return ResourceManager.GetString("DocumentEditor_ItemsInDropDownList", resourceCulture); }
    }

    public static string DocumentEditor_Justify
    {
        get { return ResourceManager.GetString("DocumentEditor_Justify", resourceCulture); }
    }

    public static string DocumentEditor_KeepLinesTogether
    {
        get { return ResourceManager.GetString("DocumentEditor_KeepLinesTogether", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_KeepSource and DocumentEditor_KeepSourceFormatting are two entries. The
    /// longer one is not produced by appending to the shorter one.
    /// </summary>
    public static string DocumentEditor_KeepSource
    {
        get { return ResourceManager.GetString("DocumentEditor_KeepSource", resourceCulture); }
    }

    public static string DocumentEditor_KeepSourceFormatting
    {
        get { return ResourceManager.GetString("DocumentEditor_KeepSourceFormatting", resourceCulture); }
    }

    public static string DocumentEditor_KeepWithNext
    {
        get { return ResourceManager.GetString("DocumentEditor_KeepWithNext", resourceCulture); }
    }

    public static string DocumentEditor_Landscape
    {
        get { return ResourceManager.GetString("DocumentEditor_Landscape", resourceCulture); }
    }

    public static string DocumentEditor_Layout
    {
        get { return ResourceManager.GetString("DocumentEditor_Layout", resourceCulture); }
    }

    public static string DocumentEditor_LeadingZero
    {
        get { return ResourceManager.GetString("DocumentEditor_LeadingZero", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Left, LeftIndent, LeftMargin, LeftTab and LeftToRight each pass their own
    /// literal. A shared prefix in the names does not mean a shared value.
    /// </summary>
    public static string DocumentEditor_Left
    {
        get { return ResourceManager.GetString("DocumentEditor_Left", resourceCulture); }
    }

    public static string DocumentEditor_LeftIndent
    {
        get { return ResourceManager.GetString("DocumentEditor_LeftIndent", resourceCulture); }
    }

    public static string DocumentEditor_LeftMargin
    {
        get { return ResourceManager.GetString("DocumentEditor_LeftMargin", resourceCulture); }
    }

    public static string DocumentEditor_LeftTab
    {
        get { return ResourceManager.GetString("DocumentEditor_LeftTab", resourceCulture); }
    }

    public static string DocumentEditor_LeftToRight
    {
        get { return ResourceManager.GetString("DocumentEditor_LeftToRight", resourceCulture); }
    }

    public static string DocumentEditor_Legal
    {
        get { return ResourceManager.GetString("DocumentEditor_Legal", resourceCulture); }
    }

    public static string DocumentEditor_Letter
    {
        get { return ResourceManager.GetString("DocumentEditor_Letter", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Level is separate from the numbered DocumentEditor_Level1 to
    /// DocumentEditor_Level9 properties that follow.
    /// </summary>
    public static string DocumentEditor_Level
    {
        get { return ResourceManager.GetString("DocumentEditor_Level", resourceCulture); }
    }

    /// <summary>
    /// Like the heading series, the level labels are fixed per digit. Level 5, for example, is
    /// obtained only by reading DocumentEditor_Level5, which passes "DocumentEditor_Level5".
    /// </summary>
    public static string DocumentEditor_Level1
    {
        get { return ResourceManager.GetString("DocumentEditor_Level1", resourceCulture); }
    }

    public static string DocumentEditor_Level2
    {
        get { return ResourceManager.GetString("DocumentEditor_Level2", resourceCulture); }
    }

    public static string DocumentEditor_Level3
    {
        get { return ResourceManager.GetString("DocumentEditor_Level3", resourceCulture); }
    }

    public static string DocumentEditor_Level4
    {
        get { return ResourceManager.GetString("DocumentEditor_Level4", resourceCulture); }
    }

    public static string DocumentEditor_Level5
    {
        get { return ResourceManager.GetString("DocumentEditor_Level5", resourceCulture); }
    }

    public static string DocumentEditor_Level6
    {
        get { return ResourceManager.GetString("DocumentEditor_Level6", resourceCulture); }
    }

    public static string DocumentEditor_Level7
    {
        get { return ResourceManager.GetString("DocumentEditor_Level7", resourceCulture); }
    }

    public static string DocumentEditor_Level8
    {
        get { return ResourceManager.GetString("DocumentEditor_Level8", resourceCulture); }
    }

    /// <summary>
    /// This is the last numbered level property. No property covers a level above 9.
    /// </summary>
    public static string DocumentEditor_Level9
    {
        get { return ResourceManager.GetString("DocumentEditor_Level9", resourceCulture); }
    }

    /// <summary>
    /// The key is passed exactly as written, and the entry is looked up under that literal.
    /// </summary>
    public static string DocumentEditor_LineAndBreakPage
    {
        get { return ResourceManager.GetString("DocumentEditor_LineAndBreakPage", resourceCulture); }
    }

    public static string DocumentEditor_LineBetweenColumn
    {
        get { return ResourceManager.GetString("DocumentEditor_LineBetweenColumn", resourceCulture); }
    }

    public static string DocumentEditor_LineSpacing
    {
        get { return ResourceManager.GetString("DocumentEditor_LineSpacing", resourceCulture); }
    }

    public static string DocumentEditor_LinkedStyle
    {
        get { return ResourceManager.GetString("DocumentEditor_LinkedStyle", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_ListLevel is unrelated to the numbered DocumentEditor_Level properties as far
    /// as lookup goes: it is a different key.
    /// </summary>
    public static string DocumentEditor_ListLevel
    {
        get { return ResourceManager.GetString("DocumentEditor_ListLevel", resourceCulture); }
    }

    public static string DocumentEditor_ListParagraph
    {
        get { return ResourceManager.GetString("DocumentEditor_ListParagraph", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Lowercase, LowerCaseLetter, LowerCaseRoman, LowLetter and LowRoman are five
    /// distinct keys. Their capitalization also differs, as in "Lowercase" versus "LowerCase", and
    /// each is looked up under the exact literal shown.
    /// </summary>
    public static string DocumentEditor_Lowercase
    {
        get { return ResourceManager.GetString("DocumentEditor_Lowercase", resourceCulture); }
    }

    public static string DocumentEditor_LowerCaseLetter
    {
        get { return ResourceManager.GetString("DocumentEditor_LowerCaseLetter", resourceCulture); }
    }

    public static string DocumentEditor_LowerCaseRoman
    {
        get { return ResourceManager.GetString("DocumentEditor_LowerCaseRoman", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_LowLetter is a separate key from DocumentEditor_LowerCaseLetter. The getters
    /// do not treat the two names as aliases.
    /// </summary>
    public static string DocumentEditor_LowLetter
    {
        get { return ResourceManager.GetString("DocumentEditor_LowLetter", resourceCulture); }
    }

    public static string DocumentEditor_LowRoman
    {
        get { return ResourceManager.GetString("DocumentEditor_LowRoman", resourceCulture); }
    }

    public static string DocumentEditor_Margin
    {
        get { return ResourceManager.GetString("DocumentEditor_Margin", resourceCulture); }
    }

    /// <summary>
    /// The text comes from the resources for resourceCulture at the moment this getter runs.
    /// </summary>
    public static string DocumentEditor_MatchCase
    {
        get { return ResourceManager.GetString("DocumentEditor_MatchCase", resourceCulture); }
    }

    public static string DocumentEditor_MatchDestinationFormatting
    {
        get { return ResourceManager.GetString("DocumentEditor_MatchDestinationFormatting", resourceCulture); }
    }

    public static string DocumentEditor_MaximumLength
    {
        get { return ResourceManager.GetString("DocumentEditor_MaximumLength", resourceCulture); }
    }

    public static string DocumentEditor_MeasureIn
    {
        get { return ResourceManager.GetString("DocumentEditor_MeasureIn", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_MergeCells and DocumentEditor_MergeTrack share only a name prefix. Each is
    /// fetched by its own key.
    /// </summary>
    public static string DocumentEditor_MergeCells
    {
        get { return ResourceManager.GetString("DocumentEditor_MergeCells", resourceCulture); }
    }

    public static string DocumentEditor_MergeTrack
    {
        get { return ResourceManager.GetString("DocumentEditor_MergeTrack", resourceCulture); }
    }

    public static string DocumentEditor_Modify
    {
        get { return ResourceManager.GetString("DocumentEditor_Modify", resourceCulture); }
    }

    public static string DocumentEditor_ModifyStyle
    {
        get { return ResourceManager.GetString("DocumentEditor_ModifyStyle", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_More, DocumentEditor_MoreOptions and DocumentEditor_MoreUsers are three
    /// independent lookups.
    /// </summary>
    public static string DocumentEditor_More
    {
        get { return ResourceManager.GetString("DocumentEditor_More", resourceCulture); }
    }

    public static string DocumentEditor_MoreOptions
    {
        get { return ResourceManager.GetString("DocumentEditor_MoreOptions", resourceCulture); }
    }

    public static string DocumentEditor_MoreUsers
    {
        get { return ResourceManager.GetString("DocumentEditor_MoreUsers", resourceCulture); }
    }

    /// <summary>
    /// The MoveFrom and MoveTo labels are independent entries. DocumentEditor_MoveTableColumn is a
    /// third, separate key.
    /// </summary>
    public static string DocumentEditor_MoveFrom
    {
        get { return ResourceManager.GetString("DocumentEditor_MoveFrom", resourceCulture); }
    }

    public static string DocumentEditor_MoveTableColumn
    {
        get { return ResourceManager.GetString("DocumentEditor_MoveTableColumn", resourceCulture); }
    }

    public static string DocumentEditor_MoveTo
    {
        get { return ResourceManager.GetString("DocumentEditor_MoveTo", resourceCulture); }
    }

    public static string DocumentEditor_Multiple
    {
        get { return ResourceManager.GetString("DocumentEditor_Multiple", resourceCulture); }
    }

    public static string DocumentEditor_Name
    {
        get { return ResourceManager.GetString("DocumentEditor_Name", resourceCulture); }
    }

    public static string DocumentEditor_Navigation
    {
        get { return ResourceManager.GetString("DocumentEditor_Navigation", resourceCulture); }
    }

    public static string DocumentEditor_New
    {
        get { return ResourceManager.GetString("DocumentEditor_New", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_NewComment is resolved separately from DocumentEditor_New. No concatenation
    /// happens in the getter.
    /// </summary>
    public static string DocumentEditor_NewComment
    {
        get { return ResourceManager.GetString("DocumentEditor_NewComment", resourceCulture); }
    }

    public static string DocumentEditor_NextChanges
    {
        get { return ResourceManager.GetString("DocumentEditor_NextChanges", resourceCulture); }
    }

    public static string DocumentEditor_NextComment
    {
        get { return ResourceManager.GetString("DocumentEditor_NextComment", resourceCulture); }
    }

    /// <summary>
    /// This key is passed verbatim, like every other key here. The getter returns the stored text
    /// and adds nothing to it.
    /// </summary>
    public static string DocumentEditor_NoBookmarksFound
    {
        get { return ResourceManager.GetString("DocumentEditor_NoBookmarksFound", resourceCulture); }
    }

    public static string DocumentEditor_NoChanges
    {
        get { return ResourceManager.GetString("DocumentEditor_NoChanges", resourceCulture); }
    }

    public static string DocumentEditor_NoCommentsInThisDocument
    {
        get { return ResourceManager.GetString("DocumentEditor_NoCommentsInThisDocument", resourceCulture); }
    }

    public static string DocumentEditor_NoHeadings
    {
        get { return ResourceManager.GetString("DocumentEditor_NoHeadings", resourceCulture); }
    }

    public static string DocumentEditor_NoMatches
    {
        get { return ResourceManager.GetString("DocumentEditor_NoMatches", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_None is distinct from DocumentEditor_Nothing and DocumentEditor_NoRestart,
    /// even though the names start alike.
    /// </summary>
    public static string DocumentEditor_None
    {
        get { return ResourceManager.GetString("DocumentEditor_None", resourceCulture); }
    }

    public static string DocumentEditor_NoRestart
    {
        get { return ResourceManager.GetString("DocumentEditor_NoRestart", resourceCulture); }
    }

    public static string DocumentEditor_Normal
    {
        get { return ResourceManager.GetString("DocumentEditor_Normal", resourceCulture); }
    }

    public static string DocumentEditor_NotChecked
    {
        get { return ResourceManager.GetString("DocumentEditor_NotChecked", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Nothing is looked up under its own key, not under DocumentEditor_None's.
    /// </summary>
    public static string DocumentEditor_Nothing
    {
        get { return ResourceManager.GetString("DocumentEditor_Nothing", resourceCulture); }
    }

    public static string DocumentEditor_Number
    {
        get { return ResourceManager.GetString("DocumentEditor_Number", resourceCulture); }
    }

    public static string DocumentEditor_NumberFormat
    {
        get { return ResourceManager.GetString("DocumentEditor_NumberFormat", resourceCulture); }
    }

    /// <summary>
    /// The key contains a second underscore, in "_Alert". That underscore is just part of the
    /// literal: the getter passes the whole string as one key and does not interpret it.
    /// </summary>
    public static string DocumentEditor_NumberFormat_Alert
    {
        get { return ResourceManager.GetString("DocumentEditor_NumberFormat_Alert", resourceCulture); }
    }

    public static string DocumentEditor_Numbering
    {
        get { return ResourceManager.GetString("DocumentEditor_Numbering", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_NumberingAndBullets is a single key. It is not assembled from
    /// DocumentEditor_Numbering and another entry.
    /// </summary>
    public static string DocumentEditor_NumberingAndBullets
    {
        get { return ResourceManager.GetString("DocumentEditor_NumberingAndBullets", resourceCulture); }
    }

    public static string DocumentEditor_NumberOfColumns
    {
        get { return ResourceManager.GetString("DocumentEditor_NumberOfColumns", resourceCulture); }
    }

    public static string DocumentEditor_NumberOfRows
    {
        get { return ResourceManager.GetString("DocumentEditor_NumberOfRows", resourceCulture); }
    }

    public static string DocumentEditor_NumberStyleForThisLevel
    {
        get { return ResourceManager.GetString("DocumentEditor_NumberStyleForThisLevel", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_OddPageFooter and DocumentEditor_OddPageHeader follow the same split as the
    /// first-page footer and header: two keys, two lookups.
    /// </summary>
    public static string DocumentEditor_OddPageFooter
    {
        get { return ResourceManager.GetString("DocumentEditor_OddPageFooter", resourceCulture); }
    }

    public static string DocumentEditor_OddPageHeader
    {
        get { return ResourceManager.GetString("DocumentEditor_OddPageHeader", resourceCulture); }
    }

    /// <summary>
    /// Short property names such as DocumentEditor_Of, DocumentEditor_Ok and DocumentEditor_One
    /// still pass the full prefixed key, for example "DocumentEditor_Of", never just the short
    /// suffix.
    /// </summary>
    public static string DocumentEditor_Of
    {
        get { return ResourceManager.GetString("DocumentEditor_Of", resourceCulture); }
    }

    public static string DocumentEditor_Ok
    {
        get { return ResourceManager.GetString("DocumentEditor_Ok", resourceCulture); }
    }

    public static string DocumentEditor_One
    {
        get { return ResourceManager.GetString("DocumentEditor_One", resourceCulture); }
    }

    public static string DocumentEditor_OpenHyperlink
    {
        get { return ResourceManager.GetString("DocumentEditor_OpenHyperlink", resourceCulture); }
    }

    public static string DocumentEditor_Options
    {
        get { return ResourceManager.GetString("DocumentEditor_Options", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Ordinal and DocumentEditor_OrdinalText are separate entries, each fetched on
    /// every read.
    /// </summary>
    public static string DocumentEditor_Ordinal
    {
        get { return ResourceManager.GetString("DocumentEditor_Ordinal", resourceCulture); }
    }

    public static string DocumentEditor_OrdinalText
    {
        get { return ResourceManager.GetString("DocumentEditor_OrdinalText", resourceCulture); }
    }

    public static string DocumentEditor_Orientation
    {
        get { return ResourceManager.GetString("DocumentEditor_Orientation", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_OutlineLevel and DocumentEditor_OutlineLevels differ only by the trailing s,
    /// and each maps to its own resource key.
    /// </summary>
    public static string DocumentEditor_OutlineLevel
    {
        get { return ResourceManager.GetString("DocumentEditor_OutlineLevel", resourceCulture); }
    }

    public static string DocumentEditor_OutlineLevels
    {
        get { return ResourceManager.GetString("DocumentEditor_OutlineLevels", resourceCulture); }
    }

    public static string DocumentEditor_Outset
    {
        get { return ResourceManager.GetString("DocumentEditor_Outset", resourceCulture); }
    }

    public static string DocumentEditor_PageBreak
    {
        get { return ResourceManager.GetString("DocumentEditor_PageBreak", resourceCulture); }
    }

    public static string DocumentEditor_PageSetup
    {
        get { return ResourceManager.GetString("DocumentEditor_PageSetup", resourceCulture); }
    }

    public static string DocumentEditor_Pagination
    {
        get { return ResourceManager.GetString("DocumentEditor_Pagination", resourceCulture); }
    }

    public static string DocumentEditor_Paper
    {
        get { return ResourceManager.GetString("DocumentEditor_Paper", resourceCulture); }
    }

    public static string DocumentEditor_Paragraph
    {
        get { return ResourceManager.GetString("DocumentEditor_Paragraph", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Password, DocumentEditor_PasswordMismatch and
    /// DocumentEditor_ReenterNewPasswordToConfirm only return display text. They hold no password
    /// value and perform no comparison.
    /// </summary>
    public static string DocumentEditor_Password
    {
        get { return ResourceManager.GetString("DocumentEditor_Password", resourceCulture); }
    }

    public static string DocumentEditor_PasswordMismatch
    {
        get { return ResourceManager.GetString("DocumentEditor_PasswordMismatch", resourceCulture); }
    }

    public static string DocumentEditor_Paste
    {
        get { return ResourceManager.GetString("DocumentEditor_Paste", resourceCulture); }
    }

    public static string DocumentEditor_PasteCheckBoxContentDialog
    {
        get { return ResourceManager.GetString("DocumentEditor_PasteCheckBoxContentDialog", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_PasteContentDialog and DocumentEditor_PasteCheckBoxContentDialog are two
    /// different keys, and one does not fall back to the other.
    /// </summary>
    public static string DocumentEditor_PasteContentDialog
    {
        get { return ResourceManager.GetString("DocumentEditor_PasteContentDialog", resourceCulture); }
    }

    public static string DocumentEditor_Percent
    {
        get { return ResourceManager.GetString("DocumentEditor_Percent", resourceCulture); }
    }

    public static string DocumentEditor_Points
    {
        get { return ResourceManager.GetString("DocumentEditor_Points", resourceCulture); }
    }

    public static string DocumentEditor_Portrait
    {
        get { return ResourceManager.GetString("DocumentEditor_Portrait", resourceCulture); }
    }

    public static string DocumentEditor_Position
    {
        get { return ResourceManager.GetString("DocumentEditor_Position", resourceCulture); }
    }

    public static string DocumentEditor_Post
    {
        get { return ResourceManager.GetString("DocumentEditor_Post", resourceCulture); }
    }

    public static string DocumentEditor_PreferredWidth
    {
        get { return ResourceManager.GetString("DocumentEditor_PreferredWidth", resourceCulture); }
    }

    public static string DocumentEditor_Presets
    {
        get { return ResourceManager.GetString("DocumentEditor_Presets", resourceCulture); }
    }

    public static string DocumentEditor_Preview
    {
        get { return ResourceManager.GetString("DocumentEditor_Preview", resourceCulture); }
    }

    public static string DocumentEditor_PreviousChanges
    {
        get { return ResourceManager.GetString("DocumentEditor_PreviousChanges", resourceCulture); }
    }

    public static string DocumentEditor_PreviousComment
    {
        get { return ResourceManager.GetString("DocumentEditor_PreviousComment", resourceCulture); }
    }

    public static string DocumentEditor_Properties
    {
        get { return ResourceManager.GetString("DocumentEditor_Properties", resourceCulture); }
    }

    public static string DocumentEditor_ProtectedDocument
    {
        get { return ResourceManager.GetString("DocumentEditor_ProtectedDocument", resourceCulture); }
    }

    /// <summary>
    /// The key follows the same prefix rule as the longer ones: it is "DocumentEditor_Px", passed
    /// verbatim.
    /// </summary>
    public static string DocumentEditor_Px
    {
        get { return ResourceManager.GetString("DocumentEditor_Px", resourceCulture); }
    }

    public static string DocumentEditor_ReadOnly
    {
        get { return ResourceManager.GetString("DocumentEditor_ReadOnly", resourceCulture); }
    }

    public static string DocumentEditor_ReadOnlyProtection
    {
        get { return ResourceManager.GetString("DocumentEditor_ReadOnlyProtection", resourceCulture); }
    }

    public static string DocumentEditor_ReenterNewPasswordToConfirm
    {
        get { return ResourceManager.GetString("DocumentEditor_ReenterNewPasswordToConfirm", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Regular and DocumentEditor_RegularText are independent lookups.
    /// </summary>
    public static string DocumentEditor_Regular
    {
        get { return ResourceManager.GetString("DocumentEditor_Regular", resourceCulture); }
    }

    public static string DocumentEditor_RegularText
    {
        get { return ResourceManager.GetString("DocumentEditor_RegularText", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Reject, DocumentEditor_RejectAll and DocumentEditor_RejectChanges each
    /// resolve their own key on each read.
    /// </summary>
    public static string DocumentEditor_Reject
    {
        get { return ResourceManager.GetString("DocumentEditor_Reject", resourceCulture); }
    }

    public static string DocumentEditor_RejectAll
    {
        get { return ResourceManager.GetString("DocumentEditor_RejectAll", resourceCulture); }
    }

    public static string DocumentEditor_RejectChanges
    {
        get { return ResourceManager.GetString("DocumentEditor_RejectChanges", resourceCulture); }
    }

    /// <summary>
    /// Both the property name and the key use upper-case REMOVE, unlike the mixed case used
    /// elsewhere. The entry is looked up under this literal exactly as written.
    /// </summary>
    public static string DocumentEditor_REMOVE
    {
        get { return ResourceManager.GetString("DocumentEditor_REMOVE", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_RemoveHyperlink is unrelated in lookup to DocumentEditor_REMOVE. They are
    /// different keys with different capitalization.
    /// </summary>
    public static string DocumentEditor_RemoveHyperlink
    {
        get { return ResourceManager.GetString("DocumentEditor_RemoveHyperlink", resourceCulture); }
    }

    public static string DocumentEditor_Reopen
    {
        get { return ResourceManager.GetString("DocumentEditor_Reopen", resourceCulture); }
    }

    public static string DocumentEditor_RepeatAsHeaderRowAtTheTopOfEachPage
    {
        get { return ResourceManager.GetString("DocumentEditor_RepeatAsHeaderRowAtTheTopOfEachPage", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Replace, DocumentEditor_ReplaceAll and DocumentEditor_ReplaceWith are three
    /// entries, and none is built from another.
    /// </summary>
    public static string DocumentEditor_Replace
    {
        get { return ResourceManager.GetString("DocumentEditor_Replace", resourceCulture); }
    }

    public static string DocumentEditor_ReplaceAll
    {
        get { return ResourceManager.GetString("DocumentEditor_ReplaceAll", resourceCulture); }
    }

    public static string DocumentEditor_ReplaceWith
    {
        get { return ResourceManager.GetString("DocumentEditor_ReplaceWith", resourceCulture); }
    }

    public static string DocumentEditor_Reply
    {
        get { return ResourceManager.GetString("DocumentEditor_Reply", resourceCulture); }
    }

    public static string DocumentEditor_Reset
    {
        get { return ResourceManager.GetString("DocumentEditor_Reset", resourceCulture); }
    }

    public static string DocumentEditor_Resolve
    {
        get { return ResourceManager.GetString("DocumentEditor_Resolve", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_RestartAt and DocumentEditor_RestartListAfter are looked up separately, each
    /// under its own literal.
    /// </summary>
    public static string DocumentEditor_RestartAt
    {
        get { return ResourceManager.GetString("DocumentEditor_RestartAt", resourceCulture); }
    }

    public static string DocumentEditor_RestartListAfter
    {
        get { return ResourceManager.GetString("DocumentEditor_RestartListAfter", resourceCulture); }
    }

    public static string DocumentEditor_RestrictEditing
    {
        get { return ResourceManager.GetString("DocumentEditor_RestrictEditing", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Result and DocumentEditor_Results differ by one letter and are two separate
    /// keys.
    /// </summary>
    public static string DocumentEditor_Result
    {
        get { return ResourceManager.GetString("DocumentEditor_Result", resourceCulture); }
    }

    public static string DocumentEditor_Results
    {
        get { return ResourceManager.GetString("DocumentEditor_Results", resourceCulture); }
    }

    public static string DocumentEditor_RevisionsOnly
    {
        get { return ResourceManager.GetString("DocumentEditor_RevisionsOnly", resourceCulture); }
    }

    public static string DocumentEditor_Right
    {
        get { return ResourceManager.GetString("DocumentEditor_Right", resourceCulture); }
    }

    public static string DocumentEditor_RightAlignPageNumbers
    {
        get { return ResourceManager.GetString("DocumentEditor_RightAlignPageNumbers", resourceCulture); }
    }

    /// <summary>
    /// The right-side labels mirror the left-side ones, with separate keys per property.
    /// </summary>
    public static string DocumentEditor_RightIndent
    {
        get { return ResourceManager.GetString("DocumentEditor_RightIndent", resourceCulture); }
    }

    public static string DocumentEditor_RightMargin
    {
        get { return ResourceManager.GetString("DocumentEditor_RightMargin", resourceCulture); }
    }

    public static string DocumentEditor_RightTab
    {
        get { return ResourceManager.GetString("DocumentEditor_RightTab", resourceCulture); }
    }

    public static string DocumentEditor_RightToLeft
    {
        get { return ResourceManager.GetString("DocumentEditor_RightToLeft", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_Row, DocumentEditor_RowHeightIs and DocumentEditor_RowRange are three
    /// distinct keys. The getter adds no row number or value to the text.
    /// </summary>
    public static string DocumentEditor_Row
    {
        get { return ResourceManager.GetString("DocumentEditor_Row", resourceCulture); }
    }

    public static string DocumentEditor_RowHeightIs
    {
        get { return ResourceManager.GetString("DocumentEditor_RowHeightIs", resourceCulture); }
    }

    public static string DocumentEditor_RowRange
    {
        get { return ResourceManager.GetString("DocumentEditor_RowRange", resourceCulture); }
    }

    public static string DocumentEditor_SameAsPrevious
    {
        get { return ResourceManager.GetString("DocumentEditor_SameAsPrevious", resourceCulture); }
    }

    public static string DocumentEditor_SameAsTheWholeTable
    {
        get { return ResourceManager.GetString("DocumentEditor_SameAsTheWholeTable", resourceCulture); }
    }

    public static string DocumentEditor_Save
    {
        get { return ResourceManager.GetString("DocumentEditor_Save", resourceCulture); }
    }

    public static string DocumentEditor_ScreenTip
    {
        get { return ResourceManager.GetString("DocumentEditor_ScreenTip", resourceCulture); }
    }

    public static string DocumentEditor_SearchFor
    {
        get { return ResourceManager.GetString("DocumentEditor_SearchFor", resourceCulture); }
    }

    public static string DocumentEditor_Section
    {
        get { return ResourceManager.GetString("DocumentEditor_Section", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_SectionBreakContinuous and DocumentEditor_SectionBreakNextPage are
    /// independent entries that share a name prefix.
    /// </summary>
    public static string DocumentEditor_SectionBreakContinuous
    {
        get { return ResourceManager.GetString("DocumentEditor_SectionBreakContinuous", resourceCulture); }
    }

    public static string DocumentEditor_SectionBreakNextPage
    {
        get { return ResourceManager.GetString("DocumentEditor_SectionBreakNextPage", resourceCulture); }
    }

    public static string DocumentEditor_SelectPartOfDocumentAndUser
    {
        get { return ResourceManager.GetString("DocumentEditor_SelectPartOfDocumentAndUser", resourceCulture); }
    }

    public static string DocumentEditor_Set
    {
        get { return ResourceManager.GetString("DocumentEditor_Set", resourceCulture); }
    }

    public static string DocumentEditor_Setting
    {
        get { return ResourceManager.GetString("DocumentEditor_Setting", resourceCulture); }
    }

    public static string DocumentEditor_Shading
    {
        get { return ResourceManager.GetString("DocumentEditor_Shading", resourceCulture); }
    }

    /// <summary>
    /// Long literals like this one must match the resource entry exactly. The getter passes the
    /// string unchanged and checks nothing about it.
    /// </summary>
    public static string DocumentEditor_ShowAllRegionsICanEdit
    {
        get { return ResourceManager.GetString("DocumentEditor_ShowAllRegionsICanEdit", resourceCulture); }
    }

    public static string DocumentEditor_ShowLevels
    {
        get { return ResourceManager.GetString("DocumentEditor_ShowLevels", resourceCulture); }
    }

    public static string DocumentEditor_ShowPageNumbers
    {
        get { return ResourceManager.GetString("DocumentEditor_ShowPageNumbers", resourceCulture); }
    }

    public static string DocumentEditor_SingleWavy
    {
        get { return ResourceManager.GetString("DocumentEditor_SingleWavy", resourceCulture); }
    }

    /// <summary>
    /// Like its neighbours, this property has no setter, no cache and no parameters. Its result
    /// depends only on the fixed key and resourceCulture.
    /// </summary>
    public static string DocumentEditor_Size
    {
        get { return ResourceManager.GetString("DocumentEditor_Size", resourceCulture); }
    }

    public static string DocumentEditor_Space
    {
        get { return ResourceManager.GetString("DocumentEditor_Space", resourceCulture); }
    }

    public static string DocumentEditor_Spacing
    {
        get { return ResourceManager.GetString("DocumentEditor_Spacing", resourceCulture); }
    }

    public static string DocumentEditor_Special
    {
        get { return ResourceManager.GetString("DocumentEditor_Special", resourceCulture); }
    }

    public static string DocumentEditor_SpecifyHeight
    {
        get { return ResourceManager.GetString("DocumentEditor_SpecifyHeight", resourceCulture); }
    }

    /// <summary>
    /// DocumentEditor_SpellCheck and DocumentEditor_Spelling are different keys, and each is
    /// fetched on its own.
    /// </summary>
    public static string DocumentEditor_SpellCheck
    {
        get { return ResourceManager.GetString("DocumentEditor_SpellCheck", resourceCulture); }
    }

    public static string DocumentEditor_Spelling
    {
        // The final getter follows the same pattern as every property above: one GetString call
        // with its own literal key and the shared resourceCulture, with the result returned
        // directly.
        get { return ResourceManager.GetString("DocumentEditor_Spelling", resourceCulture); }
    }
}

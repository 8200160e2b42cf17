/*
 * Holds the settings for a collector run: which content to collect, which sheet kinds get
 * calculation-time collection, a bookmark and the fields to keep. Read-only properties derive
 * combined flags and a summary label from these settings. Clone makes a shallow copy, so the
 * kept-fields array is shared at first. Setting KeepFields replaces that array rather than
 * changing it, so a copy's change does not reach the original.
 */
namespace Ixlalix.Shared.Model.Meta;

public class CollectorOptions : ICloneable
{
    public string Description { get; set; } = "";
    public int QlikEngineTimeout { get; set; }
    public int CollectorTaskLimit { get; set; } = 4;
    public bool CollectContentPublished { get; set; } = true;
    public bool CollectContentUnpublished { get; set; } = true;
    /// <summary>
    /// True only when both published and unpublished content are collected.
    /// </summary>
    public bool CollectContentAll => (CollectContentPublished && CollectContentUnpublished);
    public bool CollectCalcTime { get; set; } = true;
    public bool CollectCalcTimeSheetBase { get; set; } = true;
    public bool CollectCalcTimeSheetCommunity { get; set; } = true;
    public bool CollectCalcTimeSheetPrivate { get; set; } = true;
    public bool CollectCalcTimeMasterLibrary { get; set; } = true;
    public bool CollectCalcTimeAll => (CollectCalcTimeSheetBase && CollectCalcTimeSheetCommunity && CollectCalcTimeSheetPrivate && CollectCalcTimeMasterLibrary);
    public string CollectCalcTimeSheetsString => GetCollectCalcTimeSheetsString();
    public string Bookmark
    {
        // A stored null reads back as an empty string.
        get => _bookmark ?? "";
        set => _bookmark = value;
    }
    public bool IncludeDisabledProperties { get; set; }
    public bool ApplySheetActions { get; set; }
    public string KeepFields
    {
        get => string.Join("\n", _keepFields);
        // Entries are trimmed and blank lines dropped, so "a\n\n b \n" is stored as ["a","b"] and
        // read back as "a\nb".
        set => _keepFields = value.Split("\n", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }
    public object Clone()
    {
        return MemberwiseClone();
    }
    private string GetCollectCalcTimeSheetsString()
    {
        // If every flag is set the label is "All"; with only Base and Private set it is "Base,
        // Private", and with none set it is empty.
        if (CollectCalcTimeAll)
            return "All";
        List<string>? sheetsCollected = new();

        if (CollectCalcTimeSheetBase)
            sheetsCollected.Add("Base");
        if (CollectCalcTimeSheetCommunity)
            sheetsCollected.Add("Community");
        if (CollectCalcTimeSheetPrivate)
            sheetsCollected.Add("Private");
        // The master library flag is labelled "Master Viz".
        if (CollectCalcTimeMasterLibrary)
            sheetsCollected.Add("Master Viz");

        return string.Join(", ", sheetsCollected);
    }
    private string? _bookmark = "";
    private string[] _keepFields { get; set; } = [];
}

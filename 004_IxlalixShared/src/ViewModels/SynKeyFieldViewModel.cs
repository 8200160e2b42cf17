/*
 * Names a synthetic key, with its field names and source tables each held as a single string.
 */
namespace Ixlalix.Shared.ViewModels;

public class SynKeyFieldViewModel
{
    public string? SynKeyName { get; set; }
    public string? Fieldnames { get; set; }
    public string? SourceTables { get; set; }
}

using System.ComponentModel;
using Spectre.Console.Cli;

namespace Ixlalix.Cli.Infrastructure;

/// <summary>
/// Options shared by the list commands: which column to sort by, and whether descending.
/// </summary>
public class SortableListSettings : BaseSettings
{
    [CommandOption("--sort")]
    [Description("Sort by this column (case-insensitive).")]
    public string? Sort { get; set; }

    [CommandOption("--desc")]
    [Description("Sort in descending order.")]
    public bool Descending { get; set; }

    /// <summary>
    /// Null when no --sort is given, so the server's order is kept.
    /// </summary>
    public SortSpec? GetSortSpec()
    {
        return string.IsNullOrWhiteSpace(Sort) ? null : new SortSpec(Sort.Trim(), Descending);
    }
}

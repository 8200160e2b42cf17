namespace Ixlalix.Cli.Infrastructure;

/// <summary>
/// The column a list is ordered by, and the direction.
/// </summary>
public sealed record SortSpec(string Column, bool Descending);

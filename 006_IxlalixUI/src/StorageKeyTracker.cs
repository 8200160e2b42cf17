using System.Collections.Generic;

/// <summary>
/// Holds search text and the selected type and subtype sets; each set keeps a value at most once.
/// </summary>
internal sealed class StorageKeyTracker
{
    private string _searchText;
    private readonly HashSet<string> _selectedTypes = new();
    private readonly HashSet<string> _selectedSubTypes = new();
}

using System.Collections.Generic;

/// <summary>
/// Holds search text and the selected type and subtype sets; each set keeps a value at most once.
/// </summary>
internal sealed class StorageKeyTracker
{
    private string _searchText;
    private readonly HashSet<string> _selectedTypes = new();
    private readonly HashSet<string> _selectedSubTypes = new();
    private readonly HashSet<string> _expandedCollectedApps = new();
    private readonly HashSet<string> _expandedOfflineApps = new();
    private string _configId;

    /// <summary>Ids of the expanded rows of the collected app list.</summary>
    public HashSet<string> lrq() => _expandedCollectedApps;

    /// <summary>Ids of the expanded rows of the offline app list.</summary>
    public HashSet<string> bns() => _expandedOfflineApps;

    /// <summary>A change of connection forgets the expanded rows of the collected app list.</summary>
    public void bns(string configId)
    {
        if (_configId != configId)
        {
            _expandedCollectedApps.Clear();
            _configId = configId;
        }
    }
}

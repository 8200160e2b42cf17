using System;
using System.Collections.Generic;
using System.Linq;
using Ixlalix.Shared.Mapping;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;


/// <summary>
/// Per-circuit analysis state: the global filter layers (each a set of meta ids under a key and
/// label), the components told about filter changes and the stored selections.
/// </summary>
public class SessionState
{
    private readonly List<FilterLayer> _layers = new();
    private readonly List<Action> _listeners = new();
    private readonly Dictionary<CacheSelectionHistory, StoredSelection> _selections = new();
    private readonly HashSet<CacheSelectionHistory> _seenSelections = new();
    private readonly IApplicationStateService _applicationStateService;
    private readonly ILicenseAdminService _licenseAdminService;

    public SessionState(IApplicationStateService applicationStateService, ILicenseAdminService licenseAdminService)
    {
        _applicationStateService = applicationStateService;
        _licenseAdminService = licenseAdminService;
    }

    /// <summary>Id of the server connection the last analysis ran against.</summary>
    public string? DefaultServerId { get; private set; }

    /// <summary>The filter layers, oldest first.</summary>
    public List<FilterLayer> lru() => _layers;

    /// <summary>Removes every filter layer.</summary>
    public void bsp()
    {
        _layers.Clear();
        Notify();
    }

    /// <summary>Adds a listener for filter changes.</summary>
    public void bsp(Action listener) => AddComponentToNotify(listener);

    /// <summary>Removes the filter layer with this key.</summary>
    public void bsp(string key) => RemoveGlobalIds(key);

    /// <summary>Removes a listener for filter changes.</summary>
    public void bsq(Action listener) => RemoveComponentToNotify(listener);

    public void AddComponentToNotify(Action listener)
    {
        lock (_listeners) { _listeners.Add(listener); }
    }

    public void RemoveComponentToNotify(Action listener)
    {
        lock (_listeners) { _listeners.Remove(listener); }
    }

    /// <summary>Sets (or replaces) the layer under key.</summary>
    public void SetGlobalIds(string key, string label, string description, IEnumerable<MetaIdViewModel> ids)
    {
        _layers.RemoveAll(l => l.lir == key);
        _layers.Add(new FilterLayer(key, label, description, ids?.ToList() ?? new List<MetaIdViewModel>()));
        Notify();
    }

    public void RemoveGlobalIds(string key)
    {
        if (_layers.RemoveAll(l => l.lir == key) > 0)
        {
            Notify();
        }
    }

    /// <summary>Sets the layer under key, or removes it when no ids are given.</summary>
    public void SetFilter(string key, string? label = null, string? description = null, IEnumerable<MetaIdViewModel>? ids = null)
    {
        if (ids == null)
        {
            RemoveGlobalIds(key);
        }
        else
        {
            SetGlobalIds(key, label, description, ids);
        }
    }

    /// <summary>True when a layer is set under key.</summary>
    public bool GetFilteredIds(string key) => _layers.Any(l => l.lir == key);

    /// <summary>The meta ids every layer admits (empty when no layer is set).</summary>
    public IEnumerable<MetaIdViewModel> GetUserUidFilter()
    {
        if (_layers.Count == 0)
        {
            return Enumerable.Empty<MetaIdViewModel>();
        }
        IEnumerable<MetaIdViewModel> ids = _layers[0].Ids;
        foreach (FilterLayer layer in _layers.Skip(1))
        {
            ids = ids.Intersect(layer.Ids);
        }
        return ids.ToList();
    }

    /// <summary>The filtered meta ids of one category.</summary>
    public IEnumerable<MetaIdViewModel> GetMetaIds(MetaCategory category)
    {
        string type = category switch
        {
            MetaCategory.AnalysisFlagNames => nameof(Ixlalix.Shared.Model.Extended.AnalysisFlag),
            _ => nameof(Ixlalix.Shared.Model.Extended.TableMeta)
        };
        return GetUserUidFilter().Where(x => x.Type == type);
    }

    /// <summary>Counts the filtered meta ids per ribbon bucket; functions count by name.</summary>
    public IEnumerable<MetaCountView> FilteredMetaCount(ILookup<int, string> functions)
    {
        var ids = GetUserUidFilter().ToList();
        var views = ids.GroupBy(x => x.Type)
            .Select(g => new MetaCount { Type = g.Key, FilteredCount = g.Count(), TotalCount = g.Count() }.ToView())
            .GroupBy(v => v.Bucket)
            .Select(g => new MetaCountView { Bucket = g.Key, FilteredCount = g.Sum(v => v.FilteredCount), TotalCount = g.Sum(v => v.TotalCount) })
            .ToList();
        int functionCount = ids.SelectMany(x => functions[x.Id]).Distinct().Count();
        views.RemoveAll(v => v.Bucket == RibbonBucket.Functions);
        views.Add(new MetaCountView { Bucket = RibbonBucket.Functions, FilteredCount = functionCount, TotalCount = functionCount });
        return views;
    }

    /// <summary>Stores (or, without ids, clears) a selection.</summary>
    public void StoreSelection(CacheSelectionHistory history, string? description = null, string? code = null, IEnumerable<MetaIdViewModel>? ids = null)
    {
        if (ids == null)
        {
            _selections.Remove(history);
        }
        else
        {
            _selections[history] = new StoredSelection(description, code, ids.ToList());
        }
        _seenSelections.Remove(history);
    }

    public IEnumerable<MetaIdViewModel> GetSelections(CacheSelectionHistory history) =>
        _selections.TryGetValue(history, out var selection) ? selection.Ids : Enumerable.Empty<MetaIdViewModel>();

    /// <summary>True once after each change of the stored selection.</summary>
    public bool HasSelectionChanged(CacheSelectionHistory history) => _seenSelections.Add(history);

    public void ClearCache()
    {
        _selections.Clear();
        _seenSelections.Clear();
    }

    /// <summary>Remembers the connection of the current analysis as the default server.</summary>
    public void MarkDefaultServer()
    {
        DefaultServerId = _applicationStateService.ApplicationState?.ServerConnectionConfiguration?.Id;
    }

    /// <summary>The licence levels in force: the licence tier when licensed, none otherwise.</summary>
    public List<LicenseLevel> GetLicenseLevels()
    {
        var license = _licenseAdminService.GetLicense();
        return license.IsLicensed ? new List<LicenseLevel> { new(license.LicenseTier.ToString()) } : new List<LicenseLevel>();
    }

    private void Notify()
    {
        Action[] listeners;
        lock (_listeners) { listeners = _listeners.ToArray(); }
        foreach (Action listener in listeners)
        {
            listener();
        }
    }

    private sealed record StoredSelection(string? Description, string? Code, List<MetaIdViewModel> Ids);
}

/// <summary>One global filter: its key (lir), label (buj), description (buk) and meta ids.</summary>
public class FilterLayer
{
    public readonly string lir;
    private readonly string _label;
    private readonly string _description;

    public FilterLayer(string key, string label, string description, List<MetaIdViewModel> ids)
    {
        lir = key;
        _label = label;
        _description = description;
        Ids = ids;
    }

    public List<MetaIdViewModel> Ids { get; }

    public string buj() => _label;

    public string buk() => _description;
}

public enum CacheSelectionHistory
{
    MetaIds
}

public enum MetaCategory
{
    AnalysisFlagNames,
    ModelTables
}

public sealed record LicenseLevel(string Name);

/// <summary>Count of flags at one level: bwc() the level, bwd() the count.</summary>
public sealed record FlagLevelCount<TLevel, TCount>(TLevel Level, TCount Count)
{
    public TLevel bwc() => Level;

    public TCount bwd() => Count;
}

/*
 * Code-behind for a Blazor component that lists one collector's analysis flags, grouped by
 * category and by type. Users can narrow the list by flag type and can mark flags, or whole types,
 * resolved or hidden with a note. UpdateFlagGroups loads the flags into _allFlags and builds the
 * category and type group states, keeping their collapsed state in the shared application state.
 * GetViewFlags narrows that list by the MetaIds selection held in the session cache, and
 * GetFilteredFlags narrows it further by the selected type keys. UpdateFilterOptions turns a type
 * selection back into a MetaIds selection in the cache. Every status change first goes through the
 * note dialog, then appends a status note and saves through AnalysisService.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Service;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Resources.Components;
using Ixlalix.UI.Service;
using System.Runtime.CompilerServices;
using System.Resources;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Resources;
using Ixlalix.UI.Helpers;

namespace Ixlalix.UI.Components
{
    public partial class FlagListPane : ComponentBase
    {
        /// <summary>
        /// Sort rank for category groups. UpdateFlagGroups gives any category missing here
        /// int.MaxValue, so unknown categories sort after Internal.
        /// </summary>
        private static readonly Dictionary<AnalysisFlagCategory, int> _flagCategoryOrder = new()
    {
        { AnalysisFlagCategory.DataModel, 0 },
        { AnalysisFlagCategory.Visualisation, 1 },
        { AnalysisFlagCategory.Management, 2 },
        { AnalysisFlagCategory.Miscellaneous, 3 },
        { AnalysisFlagCategory.Internal, 4 }
    };

        [Inject] private IAnalysisService AnalysisService { get; set; }
        /// <summary>
        /// Session cache whose MetaIds selection both narrows the visible flags and receives the
        /// selection derived from the chosen flag types.
        /// </summary>
        [Inject] private SessionState _AnalysisCache { get; set; }
        /// <summary>
        /// Shared application state that keeps the selected flag types and the collapsed state of
        /// each group between instances of this component.
        /// </summary>
        [Inject] private IApplicationStateService _ApplicationStateService { get; set; }
        [Inject] private IFlagApplyService FlagApplyService { get; set; }
        [Inject] private IIxlalixConfigurationService IxlalixConfigurationService { get; set; }
        [Inject] private IFeatureService FeatureService { get; set; }
        [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        /// <summary>
        /// Key used to load the collector and its flags, to expand selections and to save flag
        /// changes.
        /// </summary>
        [Parameter] public string CollectorId { get; set; }
        /// <summary>
        /// Matched against the category enum's name as text; when it is set, every group is
        /// collapsed except the matching category.
        /// </summary>
        [Parameter] public string FlagTargetCategory { get; set; }

        /// <summary>
        /// Stays null until UpdateFlagGroups runs; the count and lookup helpers treat null as an
        /// empty list.
        /// </summary>
        private List<AnalysisFlagViewModel> _allFlags;
        private List<FlagCategoryState> _categoryGroups = new();
        private List<FlagTypeState> _typeGroups = new();
        /// <summary>
        /// TypeKeys chosen as a filter; an empty set means no type filter is applied.
        /// </summary>
        private HashSet<string> _selectedTypeKeys = new();
        private AnalysisFlagViewModel _selectedFlagForDetails;
        private CollectorViewModel _collectorViewModel;
        private bool _showDetails;
        /// <summary>
        /// Flipped by ToggleHideResolved and cleared by ResetHideState.
        /// </summary>
        private bool _hideResolved = false;
        private bool _hideHidden = false;
        private bool _isInitialised;
        private FlagNoteDialog _flagNoteDialog;

        /// <summary>
        /// Flags narrowed only by the session's MetaIds selection. Example: if the selection holds
        /// ids {4, 9}, only flags whose RefMetaIdId is 4 or 9 are returned. With no selection, the
        /// _allFlags list itself is returned, not a copy.
        /// </summary>
        private List<AnalysisFlagViewModel> GetViewFlags()
        {
            if (_allFlags == null) return new List<AnalysisFlagViewModel>();

            var metaIdModelList = _AnalysisCache.GetSelections(CacheSelectionHistory.MetaIds);

            if (!metaIdModelList.Any()) return _allFlags;

            var ids = new HashSet<int>(metaIdModelList.Select(m => m.Id));
            return _allFlags.Where(x => ids.Contains(x.RefMetaIdId)).ToList();
        }

        /// <summary>
        /// Adds the type-key filter on top of GetViewFlags; with no selected keys it returns the
        /// view list unchanged.
        /// </summary>
        private List<AnalysisFlagViewModel> GetFilteredFlags()
        {
            return _selectedTypeKeys.Count > 0
                ? GetViewFlags()?.Where(x => _selectedTypeKeys.Contains(x.TypeKey)).ToList() ?? new()
                : GetViewFlags() ?? new();
        }

        private bool HasAnyTypeFilter() => _selectedTypeKeys.Count > 0;

        private bool HasAnyMetaIdFilter() =>
            _AnalysisCache.GetSelections(CacheSelectionHistory.MetaIds).Any();

        private bool HasAnyFilter() => HasAnyTypeFilter() || HasAnyMetaIdFilter();

        /// <summary>
        /// Checks the view flags, which are narrowed by MetaIds but not by type selection, so a
        /// type stays detectable even when other types are selected.
        /// </summary>
        private bool TypeContains(string typeKey)
        {
            string typeKey1 = typeKey;
            return (GetViewFlags())?.Any(x => x.TypeKey == typeKey1) ?? false;
        }

        /// <summary>
        /// The non-Total counters below all count within GetFilteredFlags, so both the MetaIds and
        /// the type filters apply; each call rebuilds the filtered list.
        /// </summary>
        private int GetCountOfResolved()
        {
            var flags = GetFilteredFlags();
            return flags != null ? flags.Count(x => x.Resolved) : 0;
        }
        private int GetCountOfHidden()
        {
            var flags = GetFilteredFlags();
            return flags != null ? flags.Count(x => x.Hidden) : 0;
        }
        private int GetCountOfFlags(AnalysisFlagCategory type)
        {
            AnalysisFlagCategory category = type;
            var flags = GetFilteredFlags();
            return flags != null ? flags.Count(x => x.Category == category) : 0;
        }
        private int GetCountOfResolvedFlags(AnalysisFlagCategory type)
        {
            AnalysisFlagCategory category = type;
            var flags = GetFilteredFlags();
            return flags != null ? flags.Count(x => x.Resolved && x.Category == category) : 0;
        }
        private int GetCountOfHiddenFlags(AnalysisFlagCategory type)
        {
            AnalysisFlagCategory category = type;
            var flags = GetFilteredFlags();
            return flags != null ? flags.Count(x => x.Hidden && x.Category == category) : 0;
        }
        private int GetCountOfFlags(string type)
        {
            string typeKey = type;
            var flags = GetFilteredFlags();
            return flags != null ? flags.Count(x => x.TypeKey == typeKey) : 0;
        }
        private int GetCountOfResolvedFlags(string type)
        {
            string typeKey = type;
            var flags = GetFilteredFlags();
            return flags != null ? flags.Count(x => x.Resolved && x.TypeKey == typeKey) : 0;
        }
        private int GetCountOfHiddenFlags(string type)
        {
            string typeKey = type;
            var flags = GetFilteredFlags();
            return flags != null ? flags.Count(x => x.Hidden && x.TypeKey == typeKey) : 0;
        }
        /// <summary>
        /// The Total counters count over _allFlags and ignore both filters; GetCountOfShown uses
        /// them as denominators.
        /// </summary>
        private int GetTotalCountOfResolvedFlags()
        {
            var flags = _allFlags;
            return flags != null ? flags.Count(x => x.Resolved) : 0;
        }
        private int GetTotalCountOfHiddenFlags()
        {
            var flags = _allFlags;
            return flags != null ? flags.Count(x => x.Hidden) : 0;
        }
        private int GetTotalCountOfResolvedFlags(AnalysisFlagCategory type)
        {
            AnalysisFlagCategory category = type;
            var flags = _allFlags;
            return flags != null ? flags.Count(x => x.Resolved && x.Category == category) : 0;
        }
        private int GetTotalCountOfHiddenFlags(AnalysisFlagCategory type)
        {
            AnalysisFlagCategory category = type;
            var flags = _allFlags;
            return flags != null ? flags.Count(x => x.Hidden && x.Category == category) : 0;
        }
        private int GetTotalCountOfFlags(AnalysisFlagCategory type)
        {
            AnalysisFlagCategory category = type;
            var flags = _allFlags;
            return flags != null ? flags.Count(x => x.Category == category) : 0;
        }
        private int GetTotalCountOfResolvedFlags(string type)
        {
            string typeKey = type;
            var flags = _allFlags;
            return flags != null ? flags.Count(x => x.Resolved && x.TypeKey == typeKey) : 0;
        }
        private int GetTotalCountOfHiddenFlags(string type)
        {
            string typeKey = type;
            var flags = _allFlags;
            return flags != null ? flags.Count(x => x.Hidden && x.TypeKey == typeKey) : 0;
        }
        private int GetTotalCountOfFlags(string type)
        {
            string typeKey = type;
            var flags = _allFlags;
            return flags != null ? flags.Count(x => x.TypeKey == typeKey) : 0;
        }

        /// <summary>
        /// Builds a count label. Example: count 3, total 10, a filter active, qualifier "R" gives
        /// "R:3/10"; with no filter it gives "R:3"; with total 0 the qualifier is dropped, giving
        /// "3/0" or "3".
        /// </summary>
        private string GetCountOfShown(int count, int total, string qualifier)
        {
            string result = !HasAnyFilter() ? $"{count}" : $"{count}/{total}";
            return total > 0 && !string.IsNullOrEmpty(qualifier) ? $"{qualifier}:{result}" : result;
        }

        /// <summary>
        /// Without a loaded collector, the app is treated as unpublished when asking whether
        /// auto-fix is allowed.
        /// </summary>
        private bool FeatureAutoFix()
        {
            bool isPublished = _collectorViewModel?.AppIsPublished ?? false;
            return FeatureService.CanUseAutoFix(isPublished);
        }

        /// <summary>
        /// If the session reports that the MetaIds selection has changed, the saved type selection
        /// is cleared in both places; otherwise a non-empty saved selection is copied into a new
        /// set.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            if (_AnalysisCache.HasSelectionChanged(CacheSelectionHistory.MetaIds))
            {
                _selectedTypeKeys.Clear();
                if (_ApplicationStateService?.ApplicationState != null)
                    _ApplicationStateService.ApplicationState.SelectedFlagTypes = new();
            }
            else
            {
                var saved = _ApplicationStateService?.ApplicationState?.SelectedFlagTypes;
                if (saved is not null && saved.Count > 0)
                    _selectedTypeKeys = new HashSet<string>(saved);
            }

            // Order matters: UpdateFilterOptions reads _allFlags and _typeGroups, so the groups
            // must be loaded first.
            await UpdateFlagGroups();
            await UpdateFilterOptions();
            _isInitialised = true;
        }

        /// <summary>
        /// The collector is fetched again on every parameter set so that FeatureAutoFix and the
        /// apply checks see the current collector.
        /// </summary>
        public override async Task SetParametersAsync(ParameterView parameters)
        {
            await base.SetParametersAsync(parameters);
            var collectorViewModel = await AnalysisService.GetCollector(CollectorId);
            _collectorViewModel = collectorViewModel;
            if (!string.IsNullOrEmpty(FlagTargetCategory))
            {
                // Collapses everything, then expands only the category whose name equals
                // FlagTargetCategory. If _categoryGroups is empty or nothing matches, Find returns
                // null and every group stays collapsed.
                SetAllFlagsCollapsed();
                var metaIdToMove = _categoryGroups.Find(FindCategoryViewModel);
                if (metaIdToMove is not null)
                    metaIdToMove.Collapsed = false;
                StateHasChanged();
            }
        }

        private void UpdateFilterContext()
        {
            StateHasChanged();
        }

        private async Task<string> GetCurrentUser()
        {
            var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            // Falls back to "Unknown" when the identity has no name; this becomes the Username on
            // status notes.
            return authState.User.Identity?.Name ?? "Unknown";
        }

        /// <summary>
        /// Reloads all flags and rebuilds the groups. Each new group state takes its Collapsed
        /// value from the previous list in the application state, and that list is replaced
        /// afterwards, so collapse choices survive a reload.
        /// </summary>
        private async Task UpdateFlagGroups()
        {
            _allFlags = (await AnalysisService.GetViewAsync<AnalysisFlagViewModel>(CollectorId, false)).ToList();
            _categoryGroups = _allFlags.Select(x => x.Category)
                .Distinct()
                .Select(x => GetFlagCategoryState(x))
                .OrderBy(x => _flagCategoryOrder.GetValueOrDefault(x.Category, int.MaxValue))
                .ToList();
            _ApplicationStateService.ApplicationState.FlagCategoryList = _categoryGroups;
            // A type group is one distinct (Type, TypeKey, Category) triple, so the same TypeKey
            // under two categories gives two groups.
            _typeGroups = _allFlags.Select(x => (x.Type, x.TypeKey, x.Category))
                .Distinct()
                .Select(x => GetFlagTypeState(x))
                .OrderBy(x => x.TypeKey)
                .ToList();
            _ApplicationStateService.ApplicationState.FlagTypeList = _typeGroups;
            StateHasChanged();
        }

        /// <summary>
        /// Type-level resolve. A cancelled dialog changes nothing. Otherwise every flag in
        /// _allFlags with this TypeKey is changed, including flags hidden by the current filters,
        /// and each gets its own note with the same text.
        /// </summary>
        private async Task OnFlagIndicatorResolvedChange(string typeKey, bool resolved)
        {
            // Show dialog for note
            var action = resolved ? "MarkResolved" : "UnmarkResolved";
            var (updated, notes) = await _flagNoteDialog.OpenAsync(action);
            if (!updated) return;

            // Get current user
            var user = await GetCurrentUser();
            var statusChangeText = resolved ? "MarkAsResolved" : "MarkAsUnresolved";

            // Update only flags with matching TypeKey
            foreach (var flag in _allFlags.Where(x => x.TypeKey == typeKey))
            {
                flag.Resolved = resolved;
                AddStatusNote(flag, user, statusChangeText, notes);
            }

            await SaveFlags();
        }

        /// <summary>
        /// Same flow as the type-level resolve, applied to the Hidden state of every flag with this
        /// TypeKey.
        /// </summary>
        private async Task OnFlagTypeHiddenChange(string typeKey, bool hidden)
        {
            // Show dialog for note
            var action = hidden ? "MarkHidden" : "UnmarkHidden";
            var (updated, notes) = await _flagNoteDialog.OpenAsync(action);
            if (!updated) return;

            // Get current user
            var user = await GetCurrentUser();
            var statusChangeText = hidden ? "MarkAsHidden" : "MarkAsVisible";

            // Update only flags with matching TypeKey
            foreach (var flag in _allFlags.Where(x => x.TypeKey == typeKey))
            {
                flag.Hidden = hidden;
                AddStatusNote(flag, user, statusChangeText, notes);
            }

            await SaveFlags();
        }

        /// <summary>
        /// Single-flag resolve: the flag is changed only after the dialog confirms, then noted and
        /// saved.
        /// </summary>
        private async Task OnFlagIndicatorResolvedChange(AnalysisFlagViewModel flag, bool resolved)
        {
            // Show dialog for note
            var action = resolved ? "MarkResolved" : "UnmarkResolved";
            var (updated, notes) = await _flagNoteDialog.OpenAsync(action);
            if (!updated) return;

            flag.Resolved = resolved;

            // Get current user
            var user = await GetCurrentUser();

            var statusChangeText = resolved ? "MarkAsResolved" : "MarkAsUnresolved";

            AddStatusNote(flag, user, statusChangeText, notes);

            await SaveFlags();
        }

        /// <summary>
        /// Single-flag hide or show, following the same dialog, note and save order as the resolve
        /// handler.
        /// </summary>
        private async Task OnFlagHiddenChange(AnalysisFlagViewModel flag, bool hidden)
        {
            // Show dialog for note
            var action = hidden ? "MarkHidden" : "UnmarkHidden";
            var (updated, notes) = await _flagNoteDialog.OpenAsync(action);
            if (!updated) return;

            flag.Hidden = hidden;

            // Get current user
            var user = await GetCurrentUser();

            var statusChangeText = hidden ? "MarkAsHidden" : "MarkAsVisible";

            AddStatusNote(flag, user, statusChangeText, notes);

            await SaveFlags();
        }

        /// <summary>
        /// Creates the note list when it is null and appends, so the newest note is always last;
        /// FormatLatestStatusNote relies on that order. Timestamps use local time.
        /// </summary>
        internal static void AddStatusNote(AnalysisFlagViewModel flag, string username, string statusChange, string note)
        {
            var _ = flag.StatusNotes ??= new();
            flag.StatusNotes.Add(new FlagStatusNote
            {
                Username = username,
                Timestamp = DateTime.Now,
                StatusChange = statusChange,
                Note = note,
            });
        }

        /// <summary>
        /// Hint text such as "MarkAsHidden by name at &lt;short date/time&gt;", with the note text
        /// after a blank line when it is non-empty; a flag with no notes gives an empty string.
        /// </summary>
        internal static string FormatLatestStatusNote(AnalysisFlagViewModel flag)
        {
            var latestNote = flag.StatusNotes?.LastOrDefault();
            if (latestNote == null) return string.Empty;

            var hint = $"{latestNote.StatusChange} by {latestNote.Username} at {latestNote.Timestamp:g}";
            if (!string.IsNullOrEmpty(latestNote.Note))
                hint += $"\n\n{latestNote.Note}";
            return hint;
        }

        /// <summary>
        /// Notes that are empty or whitespace only do not count as having text.
        /// </summary>
        private static bool HasNoteText(AnalysisFlagViewModel flag)
        {
            return flag.StatusNotes?.Any(n => !string.IsNullOrWhiteSpace(n.Note)) ?? false;
        }

        /// <summary>
        /// Checks all flags, not the filtered ones, so the note marker on a type or category
        /// ignores the current filters.
        /// </summary>
        private bool FlagTypeHasNotes(string typeKey)
        {
            string t = typeKey;
            return (_allFlags)?.Any(x => x.TypeKey == t && HasNoteText(x)) ?? false;
        }

        private bool FlagCategoryHasNotes(AnalysisFlagCategory category)
        {
            AnalysisFlagCategory cat = category;
            return (_allFlags)?.Any(x => x.Category == cat && HasNoteText(x)) ?? false;
        }

        /// <summary>
        /// Only notes with text are included, one per entry, each as "time - user (change): note",
        /// separated by blank lines.
        /// </summary>
        private static string JoinStatusNotes(AnalysisFlagViewModel flag)
        {
            if (flag.StatusNotes == null) return string.Empty;
            var notesWithContent = flag.StatusNotes
                .Where(n => !string.IsNullOrWhiteSpace(n.Note))
                .Select(n => $"{n.Timestamp:g} - {n.Username} ({n.StatusChange}): {n.Note}");
            return string.Join("\n\n", notesWithContent);
        }

        private void ToggleFlagDetails(AnalysisFlagViewModel flag)
        {
            _selectedFlagForDetails = flag;
            _showDetails = true;
        }

        /// <summary>
        /// Closing the details view reloads the flags and groups, so any changes show up in the
        /// lists.
        /// </summary>
        private async Task HideFlagDetails()
        {
            _showDetails = false;
            await UpdateFlagGroups();
        }

        /// <summary>
        /// Unlike OnFilterReset, this also calls StoreSelection with only the MetaIds key, the same
        /// call UpdateFilterOptions makes when no types are selected.
        /// </summary>
        private async Task ResetFlags()
        {
            _selectedTypeKeys.Clear();
            _ApplicationStateService.ApplicationState.SelectedFlagTypes = new();
            _AnalysisCache.StoreSelection(CacheSelectionHistory.MetaIds);
            await UpdateFlagGroups();
        }

        private async Task OnFilterReset()
        {
            _selectedTypeKeys.Clear();
            _ApplicationStateService.ApplicationState.SelectedFlagTypes = new();
            await UpdateFlagGroups();
        }

        /// <summary>
        /// Remove returns false when the key was absent, so one call toggles the key either way.
        /// </summary>
        private async Task ToggleTypeSelection(string typeKey)
        {
            if (!_selectedTypeKeys.Remove(typeKey))
                _selectedTypeKeys.Add(typeKey);
            await OnFilterChanged();
        }

        private async Task ClearSelectedTypes()
        {
            _selectedTypeKeys.Clear();
            await OnFilterChanged();
        }

        /// <summary>
        /// Saves the selection to the application state first, so a new component instance restores
        /// it, then rebuilds the MetaIds selection.
        /// </summary>
        private async Task OnFilterChanged()
        {
            _ApplicationStateService.ApplicationState.SelectedFlagTypes = _selectedTypeKeys.ToList();
            await UpdateFilterOptions();
        }

        private void ToggleHideResolved()
        {
            _hideResolved = !_hideResolved;
        }

        private void ToggleHideHidden()
        {
            _hideHidden = !_hideHidden;
        }

        /// <summary>
        /// With no selected types, the plain MetaIds selection is stored and the method returns.
        /// Otherwise the label lists the first three type descriptions in set order, plus "+N
        /// more...". Example: five keys give three descriptions then "+2 more...", while filterCode
        /// joins all five with "; ".
        /// </summary>
        private async Task UpdateFilterOptions()
        {
            if (_selectedTypeKeys.Count == 0)
            {
                _AnalysisCache.StoreSelection(CacheSelectionHistory.MetaIds);
                return;
            }

            var filterDesc = string.Join(" ; ",
                _selectedTypeKeys.Select(GeFlagDescription)
                    .Take(3)
                    .Concat(_selectedTypeKeys.Count > 3 ? [$"+{_selectedTypeKeys.Count - 3} more..."] : []));
            var filterCode = string.Join("; ",
                _selectedTypeKeys.Select(GeFlagDescription));
            // Meta ids of every flag whose type is selected; id 0 is skipped and duplicates are
            // removed. This query is lazy and runs again each time it is enumerated.
            var metaIdsForSelectedFlags = (_allFlags ?? new List<AnalysisFlagViewModel>())
                .Where(FlagMatchesSelected)
                .Select(f => f.RefMetaIdId)
                .Where(id => id != 0)
                .Distinct();

            if (metaIdsForSelectedFlags.Any())
            {
                var metaIdModelList =
                    await AnalysisService.ExpandSelect(CollectorId, metaIdsForSelectedFlags, false);
                // The stored selection narrows GetViewFlags, so choosing types also limits the
                // view to the ids returned by ExpandSelect.
                _AnalysisCache.StoreSelection(CacheSelectionHistory.MetaIds, filterDesc, filterCode, metaIdModelList);
            }
            else
            {
                _AnalysisCache.StoreSelection(CacheSelectionHistory.MetaIds);
            }
        }

        private void ResetHideState()
        {
            _hideResolved = false;
            _hideHidden = false;
        }

        /// <summary>
        /// Saving is by collector id only; the flag objects were changed in place before this call.
        /// </summary>
        private async Task SaveFlags()
        {
            await AnalysisService.SaveFlags(CollectorId);
        }

        private void SetAllFlagsCollapsed()
        {
            foreach (var category in _categoryGroups)
                category.Collapsed = true;
            foreach (var type in _typeGroups)
                type.Collapsed = true;
        }

        private void SetAllFlagsExpanded()
        {
            foreach (var category in _categoryGroups)
                category.Collapsed = false;
            foreach (var type in _typeGroups)
                type.Collapsed = false;
        }

        /// <summary>
        /// Picks the level from the custom-flag lookup or the built-in one. Example: Critical gives
        /// "flag-level " followed by the localized level name; levels other than Critical, Warning
        /// and Opportunity give an empty class.
        /// </summary>
        private string GetFlagLevelClass(FlagTypeState typeState)
        {
            var level = typeState.IsCustomFlag
                ? AnalysisService.GetCustomFlagLevel(typeState.TypeKey)
                : AnalysisService.GetFlagLevel(typeState.Type);
            var cssClass = level switch
            {
                AnalysisFlagLevel.Critical => $"flag-level {LocalizeHelper.GetString(AnalysisFlagLevel.Critical)}",
                AnalysisFlagLevel.Warning => $"flag-level {LocalizeHelper.GetString(AnalysisFlagLevel.Warning)}",
                AnalysisFlagLevel.Opportunity => $"flag-level {LocalizeHelper.GetString(AnalysisFlagLevel.Opportunity)}",
                _ => string.Empty
            };
            return cssClass;
        }

        /// <summary>
        /// Custom flags show their TypeKey. Built-in flags look up the resource
        /// "&lt;Type&gt;short", and a missing entry gives an empty string.
        /// </summary>
        private string GeFlagDescription(FlagTypeState? flag)
        {
            if (flag == null) return string.Empty;
            if (flag.IsCustomFlag) return flag.TypeKey;
            return Flagdoc.ResourceManager.GetString($"{flag.Type}short") ?? string.Empty;
        }

        /// <summary>
        /// A TypeKey with no matching group returns the key itself, so the filter label is never
        /// blank for an unknown key.
        /// </summary>
        private string GeFlagDescription(string typeKey)
        {
            string t = typeKey;
            var typeState = _typeGroups.FirstOrDefault(ts => ts.TypeKey == t);
            if (typeState == null) return t;
            return GeFlagDescription(typeState);
        }

        private bool FindCategoryViewModel(FlagCategoryState flagCategory)
        {
            // The comparison is exact text, so the parameter must match the enum member's name,
            // including its case.
            return flagCategory.Category.ToString() == FlagTargetCategory;
        }

        /// <summary>
        /// Groups that have no earlier state start collapsed.
        /// </summary>
        private FlagCategoryState GetFlagCategoryState(AnalysisFlagCategory category)
        {
            var x = category;
            return new FlagCategoryState
            {
                Category = x,
                Collapsed = _ApplicationStateService?.ApplicationState?.FlagCategoryList?.FirstOrDefault(y => y.Category == x)?.Collapsed ?? true
            };
        }

        private FlagTypeState GetFlagTypeState(
            (AnalysisFlagType Type, string TypeKey, AnalysisFlagCategory Category) x)
        {
            return new FlagTypeState
            {
                Type = x.Type,
                TypeKey = x.TypeKey,
                Category = x.Category,
                Collapsed = _ApplicationStateService?.ApplicationState?.FlagTypeList?.FirstOrDefault(y => y.TypeKey == x.TypeKey)?.Collapsed ?? true
            };
        }

        private bool FlagMatchesSelected(AnalysisFlagViewModel x)
        {
            return _selectedTypeKeys.Contains(x.TypeKey);
        }

        /// <summary>
        /// Asks the apply service whether this flag type is supported for the collector's version,
        /// which is null when no collector is loaded.
        /// </summary>
        private bool FlagCanBeApplied(AnalysisFlagViewModel x)
        {
            return FlagApplyService.IsImplemented(x.Type, _collectorViewModel?.CollectorVersion);
        }

        /// <summary>
        /// Display name of a type group, the same text the filter label uses.
        /// </summary>
        private string GetTypeName(FlagTypeState fcs)
        {
            return GeFlagDescription(fcs);
        }

        /// <summary>
        /// Same check as FlagCanBeApplied, on the flag type and the collector version.
        /// </summary>
        private bool RecommendationCanBeApplied(AnalysisFlagViewModel x)
        {
            return FlagApplyService.IsImplemented(x.Type, _collectorViewModel?.CollectorVersion);
        }
    }
}

/*
 * Lists the user's app groups and lets them create, edit or delete one by picking apps from
 * analysed collector runs. Loading fills the group list and a list of selectable apps, each entry
 * identified by a lower-cased key made from app id and collection server. Starting a create or
 * edit resets the form and rebuilds a key-to-member lookup from the loaded apps, so the apps must
 * be loaded first. Saving turns the selected keys into member records through that lookup, sends
 * them to the aggregate service and reloads both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Ixlalix.Shared.Dto.Requests;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using Ixlalix.UI.Shared;

namespace Ixlalix.UI.Pages.Analyze
{
    [Layout(typeof(ApplistLayout))]
    [Route("/appgroups")]
    [Authorize(Policy = "user-policy")]
    public partial class PageAppGroups: ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IAnalysisService AnalysisService { get; set; }
        [Inject] private IAggregateService AggregateService { get; set; }

        private bool _loaded;
        private bool _editing;
        private bool _saving;
        /// <summary>
        /// Null means the form creates a new group, and any other value is the id of the group
        /// being updated.
        /// </summary>
        private string _editingId;
        private string _groupName = string.Empty;
        private string _groupDescription = string.Empty;
        private string _errorMessage = string.Empty;
        private List<AppGroupViewModel> _groups = new();
        private List<CollectorViewModel> _apps = new();
        /// <summary>
        /// Holds composite keys, so an app counts as selected once per collection server.
        /// </summary>
        private readonly HashSet<string> _selectedAppKeys = new();

        // Maps composite key (AppId + CollectionServer) → full member DTO.
        private readonly Dictionary<string, AppGroupMemberDto> _apiAppMembers = new();
        
        protected override async Task OnInitializedAsync()
        {
            await LoadDataAsync();
            // Set only after both lists have loaded, because a failed load throws before this
            // line.
            _loaded = true;
        }

        private async Task LoadDataAsync()
        {
            _groups = await AggregateService.GetAppGroups();

            // Apps that share the same AppId but live on different collection
            // servers must not be collapsed.
            // Group by the composite key so the Create App Group list shows one
            // entry per server the app appears on, preferring a ready result for
            // display but falling back to the most recent completed non-ready run.
            IEnumerable<CollectorViewModel> collectorViews = await AnalysisService.GetCollectorsView();
            // For app "A1" on server "S1", a ready run beats any non-ready one; among runs of
            // equal readiness the latest wins, and a run with a default CompletedDateTime is dated
            // by its CreatedDateTime. Runs without an AppId are dropped.
            _apps = collectorViews
                .Where(c => (c.IsReady || IsCompleted(c)) && !string.IsNullOrEmpty(c.AppId))
                .GroupBy(c => BuildCompositeKey(c.AppId, c.CollectionServer))
                .Select(g => g
                    .OrderByDescending(c => c.IsReady)
                    .ThenByDescending(c => c.CompletedDateTime != default ? c.CompletedDateTime : c.CreatedDateTime)
                    .First())
                .OrderBy(c => c.AppName)
                .ToList();
        }

        private void StartCreate()
        {
            _editingId = null;
            _groupName = string.Empty;
            _groupDescription = string.Empty;
            _errorMessage = string.Empty;
            _selectedAppKeys.Clear();
            // Passing null builds lookup entries only from the loaded app list.
            BuildAppMemberCache(null);
            _editing = true;
        }

        /// <summary>
        /// Selections come from the stored members, which may include apps that are no longer in
        /// the loaded list; the lookup adds entries for those so they still save.
        /// </summary>
        private void StartEdit(AppGroupViewModel group)
        {
            _editingId = group.Id;
            _groupName = group.Name;
            _groupDescription = group.Description;
            _errorMessage = string.Empty;
            _selectedAppKeys.Clear();
            BuildAppMemberCache(group);

            foreach (AppGroupMemberViewModel member in group.Members)
            {
                _selectedAppKeys.Add(BuildCompositeKey(member.AppId, member.CollectionServer));
            }

            _editing = true;
        }

        /// <summary>
        /// Leaves the name, description and selections in place; the next create or edit resets
        /// them.
        /// </summary>
        private void CancelEdit()
        {
            _editing = false;
            _errorMessage = string.Empty;
        }
        
        /// <summary>
        /// Rebuilds the lookup SaveAsync uses to turn selected keys into member records, so it must
        /// run after _apps is loaded and before saving. ServerConnectionType is the name of the
        /// app's platform enum value.
        /// </summary>
        private void BuildAppMemberCache(AppGroupViewModel group)
        {
            _apiAppMembers.Clear();
            foreach (CollectorViewModel app in _apps)
            {
                _apiAppMembers[BuildCompositeKey(app.AppId, app.CollectionServer)] = new AppGroupMemberDto
                {
                    AppId = app.AppId,
                    AppName = app.AppName,
                    SpaceOrStream = app.SpaceOrStream ?? string.Empty,
                    CollectionServer = app.CollectionServer ?? string.Empty,
                    ServerConnectionType = app.QlikPlatform.ToString()
                };
            }

            // Overlay with existing member fields where available
            if (group != null)
            {
                foreach (AppGroupMemberViewModel m in group.Members)
                {
                    string compositeKey = BuildCompositeKey(m.AppId, m.CollectionServer);
                    // Entries built from the current app list take precedence, but keep the stored
                    // pinned collector. A stored member is
                    // only added when its app and server no longer appear in that list, so a saved
                    // member stays selectable and saveable even after its app drops out.
                    if (!_apiAppMembers.ContainsKey(compositeKey))
                    {
                        _apiAppMembers[compositeKey] = new AppGroupMemberDto
                        {
                            AppId = m.AppId,
                            AppName = m.AppName,
                            SpaceOrStream = m.SpaceOrStream ?? string.Empty,
                            CollectionServer = m.CollectionServer ?? string.Empty,
                            ServerConnectionType = m.ServerConnectionType ?? string.Empty,
                            PinnedCollectorId = m.PinnedCollectorId ?? string.Empty
                        };
                    }
                    else
                    {
                        // The entry built from the current app list keeps its fields, and only the
                        // pinned collector comes from the stored member, with null stored as
                        // empty.
                        _apiAppMembers[compositeKey].PinnedCollectorId = m.PinnedCollectorId ?? string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Bound to each app's checkbox; adding a key twice or removing one that is absent changes
        /// nothing.
        /// </summary>
        private void SetAppSelection(CollectorViewModel app, bool isSelected)
        {
            string compositeKey = BuildCompositeKey(app.AppId, app.CollectionServer);
            if (isSelected)
            {
                _selectedAppKeys.Add(compositeKey);
            }
            else
            {
                _selectedAppKeys.Remove(compositeKey);
            }
        }

        private async Task SaveAsync()
        {
            _errorMessage = string.Empty;
            // Both checks return before any service call, and the message is shown while the form
            // stays open.
            if (string.IsNullOrWhiteSpace(_groupName))
            {
                _errorMessage = "Group name is required.";
                return;
            }

            if (_selectedAppKeys.Count == 0)
            {
                _errorMessage = "Select at least one app.";
                return;
            }

            AppGroupRequestDto request = new AppGroupRequestDto
            {
                Name = _groupName.Trim(),
                Description = _groupDescription ?? string.Empty,
                Members = _selectedAppKeys
                    .Where(HasAppMember)
                    .Select(GetAppMember)
                    .ToList()
            };

            _saving = true;
            AppGroupViewModel result;
            // Because _editingId is cleared only by StartCreate, this choice depends on which
            // start method opened the form.
            if (_editingId == null)
            {
                result = await AggregateService.CreateAppGroup(request);
            }
            else
            {
                result = await AggregateService.UpdateAppGroup(_editingId, request);
            }

            _saving = false;
            // A null result means the save failed; the form stays open with its inputs so the user
            // can retry.
            if (result == null)
            {
                _errorMessage = "Could not save app group.";
                return;
            }

            _editing = false;
            await LoadDataAsync();
        }

        /// <summary>
        /// Both lists are reloaded after the delete call whatever it returns.
        /// </summary>
        private async Task DeleteAsync(AppGroupViewModel group)
        {
            await AggregateService.DeleteAppGroup(group.Id);
            await LoadDataAsync();
        }

        private void OpenResults(AppGroupViewModel group)
        {
            NavigationManager.NavigateTo($"/aggregate/{group.Id}");
        }

        /// <summary>
        /// Only a status of "Terminated", in any letter case, counts as completed.
        /// </summary>
        private static bool IsCompleted(CollectorViewModel c) =>
            string.Equals(c.Status, "Terminated", StringComparison.OrdinalIgnoreCase);
        /// <summary>
        /// For "ABC" on "Srv1" the key is "abc|srv1"; a null server gives "abc|", so keys match
        /// regardless of letter case.
        /// </summary>
        private static string BuildCompositeKey(string appId, string location) =>
            $"{appId}|{location}".ToLowerInvariant();
        
        private void OnGroupNameInput(string value) => _groupName = value;
        private void OnGroupDescriptionInput(string value) => _groupDescription = value;
        private void RenderSaveButtonContent(RenderTreeBuilder builder) => builder.AddContent(69, _saving ? "Save" : "Update");
        /// <summary>
        /// Used as the filter in SaveAsync, so that GetAppMember is only called for keys that are
        /// present.
        /// </summary>
        private bool HasAppMember(string compositeKey) => _apiAppMembers.ContainsKey(compositeKey);
        private AppGroupMemberDto GetAppMember(string compositeKey) => _apiAppMembers[compositeKey];
    }
}

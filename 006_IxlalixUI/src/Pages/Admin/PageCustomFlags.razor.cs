/*
 * Provides an admin page for listing, adding, editing and deleting custom flag rules.
 * OnInitializedAsync loads the rule set and the property catalog from ICustomFlagService, and the
 * render methods draw a Syncfusion grid over ruleSet.Rules plus an editor dialog bound to
 * editRule. Grid row events keep selectedRule in step with the grid. The Add and Edit handlers
 * fill editRule and open the dialog. Save validates editRule, merges it into ruleSet.Rules and
 * writes the whole set back through SaveListAsync. The target meta type chosen in the dialog
 * drives FilteredProperties, which feeds every property dropdown and the choice of value editor
 * for each condition.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.UI.Components;
using Ixlalix.UI.Components.Admin;
using Ixlalix.UI.Service;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using System.Linq.Expressions;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Ixlalix.UI.Pages.Admin
{
    /// <summary>
    /// Only users who satisfy the named authorization policy reach this route, and the page renders
    /// inside the configuration layout rather than the default one.
    /// </summary>
    [Authorize(Policy = "projectmanager-policy")]
    [Layout(typeof(Shared.ConfigurationLayout))]
    [Route("/customflags")]
    public class PageCustomFlags : ComponentBase
    {
        /// <summary>
        /// Loads the rule set and the property catalog at start-up, and receives the whole rule set
        /// back on every save, so each save writes every rule, not just the one that changed.
        /// </summary>
        [Inject] private ICustomFlagService CustomFlagService { get; set; } = default!;
        /// <summary>
        /// Used for the delete confirmation and the leave-page confirmation; ConfirmAsync yields
        /// true only when the user accepts.
        /// </summary>
        [Inject] private SfDialogService DialogService { get; set; } = default!;

        // ── Data ──
        private CustomFlagRuleSet ruleSet = new();

        /// <summary>
        /// Dialog-specific metadata type list. Includes a display name alongside
        /// MDA_Type_Name so both fields and tables appear in an unambiguous dropdown.
        /// </summary>
        private List<MetaTypeItem> DialogMetaTypes = new();

        /// <summary>
        /// Full catalog of properties from the service, across every meta type. It is the source
        /// for both DialogMetaTypes and FilteredProperties and is not modified after loading.
        /// </summary>
        private List<FlagRulePropertyInfo> allProperties = new();

        /// <summary>Properties visible for the currently selected target meta type + Global.</summary>
        private List<FlagRulePropertyInfo> FilteredProperties = new();

        /// <summary>
        /// Stays false until both service calls in OnInitializedAsync have finished. Blazor can
        /// render the component before async initialization completes, so RenderPage shows a
        /// loading message until this is set.
        /// </summary>
        private bool isLoaded;

        // ── Dialog state ──
        private bool showDialog;
        /// <summary>
        /// Tells SaveClickedAsync whether to append editRule or to replace an existing rule by Id,
        /// and chooses which of the two dialog titles is shown.
        /// </summary>
        private bool IsNewRule;
        /// <summary>
        /// The row currently selected in the grid, or null when none is. It must refer to the very
        /// instance held in ruleSet.Rules, because delete removes by reference.
        /// </summary>
        private CustomFlagRule selectedRule;
        /// <summary>
        /// Working copy the dialog binds to. It is a fresh object for a new rule and a JSON clone
        /// for an edit, so the grid's rule stays untouched until Save succeeds.
        /// </summary>
        private CustomFlagRule editRule;
        /// <summary>
        /// Read by the navigation lock and by OnPageLeave to decide whether leaving needs
        /// confirmation. SaveListAsync resets it to false after each successful save.
        /// </summary>
        private bool HasUnsavedChanges;
        /// <summary>
        /// Messages from the last ValidateRule run. They are rendered at the bottom of the dialog
        /// and cleared whenever the dialog is opened.
        /// </summary>
        private List<string> validationErrors = new();

        /// <summary>
        /// Filled by the component reference capture in RenderPage once the grid has rendered.
        /// Delete and save call Refresh on it after changing the list in place.
        /// </summary>
        private SfGrid<CustomFlagRule> grid;

        /// <summary>
        /// All categories shown in the editor dropdown: <c>Custom</c> first, followed by
        /// every other value of <see cref="AnalysisFlagCategory"/> except <c>unknown</c>
        /// and <c>flag_all</c>.
        /// </summary>
        private readonly AnalysisFlagCategory[] Categories = new[] { AnalysisFlagCategory.Custom }
            .Concat(Enum.GetValues<AnalysisFlagCategory>()
                .Where(c => c != AnalysisFlagCategory.unknown
                         && c != AnalysisFlagCategory.flag_all
                         && c != AnalysisFlagCategory.Custom))
            .ToArray();

        /// <summary>
        /// Each of these arrays holds every value of its enum, in the order Enum.GetValues returns
        /// them, and serves as the data source of the matching dropdown in the dialog.
        /// </summary>
        private readonly AnalysisFlagLevel[] Levels = Enum.GetValues<AnalysisFlagLevel>();
        private readonly ConditionLogic[] LogicOptions = Enum.GetValues<ConditionLogic>();
        private readonly ComparisonOperator[] Operators = Enum.GetValues<ComparisonOperator>();
        /// <summary>
        /// Kept as strings because CustomFlagCondition.Value is a string; the dropdown writes
        /// "true" or "false" straight into it.
        /// </summary>
        private readonly List<string> BoolValues = new() { "true", "false" };

        /// <summary>
        /// Runs once per page instance. The rules are awaited first and the properties second, so
        /// isLoaded only becomes true after both calls have returned.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // The grid binds directly to ruleSet.Rules, so every later add, replace or remove on
            // that list shows up in the grid after a refresh.
            ruleSet = await CustomFlagService.GetCustomFlagRules();
            allProperties = await CustomFlagService.GetCustomFlagProperties();

            // Builds one dropdown entry per distinct MetaTypeName, sorted by the raw name rather
            // than by the label. For example, "OrderStatus_Column" becomes the entry with Value
            // "OrderStatus_Column" and DisplayName "Order Status".
            DialogMetaTypes = allProperties
                .Select(p => p.MetaTypeName)
                .Distinct()
                .OrderBy(x => x)
                .Select(t => new MetaTypeItem { Value = t, DisplayName = GetMetaTypeDisplayName(t) })
                .ToList();

            isLoaded = true;
        }

        // ── Grid Selection ──

        private void OnRowSelected(RowSelectEventArgs<CustomFlagRule> args) => selectedRule = args.Data;
        /// <summary>
        /// Deselecting clears selectedRule, which on the next render hides the Edit and Delete
        /// buttons.
        /// </summary>
        private void OnRowDeselected(RowDeselectEventArgs<CustomFlagRule> args) => selectedRule = null;

        /// <summary>
        /// Called by the NavigationLock before any navigation away from the page. With no unsaved
        /// changes navigation proceeds without asking; otherwise it goes ahead only if the user
        /// confirms.
        /// </summary>
        private async Task OnPageLeave(LocationChangingContext context)
        {
            if (HasUnsavedChanges)
            {
                var result = await DialogService.ConfirmAsync("You have unsaved changes. Are you sure you want to leave this page?", "Unsaved Changes");
                // PreventNavigation cancels the pending location change, so the user stays on the
                // page with the current state intact.
                if (!result) context.PreventNavigation();
            }
        }
    
        // ── CRUD ──

        private void AddRuleClicked()
        {
            // A new rule starts with default values and no target meta type. Validation will
            // require a name, a target meta type and at least one condition before it can be
            // saved.
            editRule = new CustomFlagRule();
            IsNewRule = true;
            // With no target meta type chosen yet there are no properties to offer.
            // OnTargetMetaTypesChange fills this list once a type is picked.
            FilteredProperties = [];
            validationErrors = [];
            // Setting this makes RenderPage include the SfDialog on the next render. The dialog's
            // visibility callback can also set it back to false.
            showDialog = true;
        }

        private void EditRuleClicked()
        {
            // Edit does nothing when no row is selected. The button is only rendered while a row
            // is selected, so this covers a click that races a deselect.
            if (selectedRule == null) return;
            // Deep copy via JSON
            var json = JsonSerializer.Serialize(selectedRule);
            // The round trip keeps Id, which SaveClickedAsync uses to find the original rule.
            // Because the clone is a separate object, Cancel can drop every dialog change simply
            // by closing the dialog.
            editRule = JsonSerializer.Deserialize<CustomFlagRule>(json);
            IsNewRule = false;
            // Must run after editRule is assigned, since the filter reads editRule.TargetMetaType
            // to fill the property dropdowns for the existing rule.
            UpdateFilteredProperties();
            validationErrors = [];
            showDialog = true;
        }

        private async Task DeleteRuleClicked()
        {
            // Without a selection there is nothing to delete; the confirmation text also
            // dereferences selectedRule.Name.
            if (selectedRule == null) return;
            bool confirmed = await DialogService.ConfirmAsync(
                $"Delete rule '{selectedRule.Name}'?", "Confirm Delete");
            if (!confirmed) return;
            // Remove matches by reference, which works because selectedRule is the grid's own row
            // object. If no match is found, nothing is removed, but the set is still saved.
            ruleSet.Rules.Remove(selectedRule);
            // Cleared before the save so the Edit and Delete buttons disappear, since the removed
            // rule no longer exists in the list.
            selectedRule = null;
            await SaveListAsync();
            // ruleSet.Rules is changed in place rather than replaced, so the grid is told
            // explicitly to redraw from its data source.
            await grid.Refresh();
        }

        private async Task SaveClickedAsync()
        {
            // Validation runs against editRule every time Save is clicked. When it fails, the
            // dialog stays open and the new messages render inside it.
            validationErrors = ValidateRule();
            if (validationErrors.Count > 0) return;

            if (IsNewRule)
            {
                // The new rule goes to the end of the list. No Id is assigned here, so the rule
                // keeps whatever Id CustomFlagRule gives a new instance.
                ruleSet.Rules.Add(editRule);
            }
            else
            {
                // Finds the original rule by Id, because editRule is a clone and cannot be found
                // by reference.
                int idx = ruleSet.Rules.FindIndex(r => r.Id == editRule.Id);
                if (idx >= 0)
                {
                    // The clone replaces the original in the same slot, and selectedRule is moved
                    // to it. Later Edit or Delete clicks then act on the object that is now in the
                    // list.
                    ruleSet.Rules[idx] = editRule;
                    selectedRule = editRule;
                }
            }

            // By this point the rule is already in ruleSet.Rules, so if the save call throws, the
            // in-memory list keeps the change while showDialog is still true.
            await SaveListAsync();
            showDialog = false;

            await grid.Refresh();
        }

        /// <summary>
        /// Adapter with the MouseEventArgs signature the dialog button's click callback expects;
        /// the event details are ignored.
        /// </summary>
        private async Task OnSaveClick(MouseEventArgs args) => await SaveClickedAsync();

        /// <summary>
        /// Only hides the dialog. editRule is left as it is and is replaced the next time Add or
        /// Edit opens the dialog, so nothing reaches ruleSet.
        /// </summary>
        private void CancelClicked() => showDialog = false;

        private async Task SaveListAsync()
        {
            // The whole ruleSet is sent on every save. HasUnsavedChanges is only cleared after the
            // call returns without throwing.
            await CustomFlagService.SaveCustomFlagRules(ruleSet);
            HasUnsavedChanges = false;
            // Requests a re-render so the page reflects the saved state even when called from a
            // path that is not a UI event.
            StateHasChanged();
        }

        // ── Validation ──

        private List<string> ValidateRule()
        {
            // Collects every problem instead of stopping at the first, so the user sees all of
            // them together.
            var errors = new List<string>();
            if (string.IsNullOrWhiteSpace(editRule.Name))
                errors.Add("Rule name is required.");
            if (string.IsNullOrWhiteSpace(editRule.TargetMetaType))
                errors.Add("Target meta type is required.");
            // With no conditions this adds a single message and the loop below does nothing.
            if (editRule.Conditions.Count == 0)
                errors.Add("At least one condition is required.");
            // Messages number conditions from 1. For example, a second condition with an Equals
            // operator and a blank value yields "Condition #2: value is required."
            for (int i = 0; i < editRule.Conditions.Count; i++)
            {
                var c = editRule.Conditions[i];
                if (string.IsNullOrWhiteSpace(c.PropertyName))
                    errors.Add($"Condition #{i + 1}: property is required.");
                // IsEmpty and IsNotEmpty compare against nothing, so a blank value is accepted for
                // them. The same test decides in RenderDialogBody that the value box is shown
                // blank and unbound.
                bool noValueNeeded = c.Operator is ComparisonOperator.IsEmpty or ComparisonOperator.IsNotEmpty;
                if (!noValueNeeded && string.IsNullOrWhiteSpace(c.Value))
                    errors.Add($"Condition #{i + 1}: value is required.");
            }
            return errors;
        }

        // ── Conditions (inner list) ──

        private void AddCondition() => editRule.Conditions.Add(new CustomFlagCondition());
        /// <summary>
        /// Out-of-range indexes are ignored, so a stale index from an earlier render cannot throw.
        /// </summary>
        private void RemoveCondition(int idx)
        {
            if (idx >= 0 && idx < editRule.Conditions.Count)
                editRule.Conditions.RemoveAt(idx);
        }

        // ── Detail Property References ──

        private void AddDetailRef() => editRule.DetailPropertyNames.Add(string.Empty);
        /// <summary>
        /// Same bounds rule as RemoveCondition. Entries added by AddDetailRef start as empty
        /// strings until a property is picked.
        /// </summary>
        private void RemoveDetailRef(int idx)
        {
            if (idx >= 0 && idx < editRule.DetailPropertyNames.Count)
                editRule.DetailPropertyNames.RemoveAt(idx);
        }
        /// <summary>
        /// Runs when the target meta type dropdown changes. It re-filters the properties and blanks
        /// any selection that the new type no longer offers.
        /// </summary>
        private void OnTargetMetaTypesChange(ChangeEventArgs<string, MetaTypeItem> args)
        {
            // Assigned before UpdateFilteredProperties because the filter reads
            // editRule.TargetMetaType.
            editRule.TargetMetaType = args.Value;
            UpdateFilteredProperties();

            // Reset conditions whose property is no longer in the filtered list
            foreach (var condition in editRule.Conditions)
            {
                // A condition whose property is not offered for the new type is set to empty.
                // ValidateRule then reports it as missing, so no rule can be saved with a property
                // from another type.
                if (!FilteredProperties.Any(p => p.PropertyName == condition.PropertyName))
                    condition.PropertyName = string.Empty;
            }

            // Reset detail refs that are no longer valid
            for (int i = 0; i < editRule.DetailPropertyNames.Count; i++)
            {
                // Detail references that are not offered for the new type are blanked in place,
                // not removed, so the number of rows stays the same.
                if (!FilteredProperties.Any(p => p.PropertyName == editRule.DetailPropertyNames[i]))
                    editRule.DetailPropertyNames[i] = string.Empty;
            }
        }


        /// <summary>
        /// Updates <see cref="FilteredProperties"/> to contain properties for the selected
        /// target meta type plus any global properties (IsGlobal == true).
        /// Called whenever the dialog opens for edit or the target meta type changes.
        /// </summary>
        private void UpdateFilteredProperties()
        {
            // Global properties are offered for every target type. Ordering by the bool puts false
            // first, so for example [Global "Alpha", "Zeta", "Beta"] becomes ["Beta", "Zeta",
            // "Alpha"].
            FilteredProperties = allProperties
                .Where(p => p.MetaTypeName == editRule.TargetMetaType || p.IsGlobal)
                .OrderBy(p => p.IsGlobal)          // global properties last
                .ThenBy(p => p.DisplayName)
                .ToList();
        }

        /// <summary>
        /// Gets the .NET type name of the property matching the given
        /// <paramref name="propertyName"/> from the current
        /// <see cref="FilteredProperties"/>. Returns empty string if not found.
        /// </summary>
        private string GetPropertyType(string? propertyName)
        {
            // Returns empty for null or empty names so new conditions fall through to the plain
            // text value editor.
            if (string.IsNullOrEmpty(propertyName)) return string.Empty;
            // The lookup only searches FilteredProperties, so a property name that is not offered
            // for the current target type also yields an empty string.
            var prop = FilteredProperties.FirstOrDefault(p => p.PropertyName == propertyName);
            return prop?.PropertyTypeName ?? string.Empty;
        }

        /// <summary>
        /// Derives a human-readable label from a raw <c>MDA_Type_Name</c> value.
        /// </summary>
        private static string GetMetaTypeDisplayName(string raw)
        {
            // "Table" is returned as it is, before any suffix stripping or spacing.
            if (raw == "Table") return "Table";
            // Strips a trailing "_Column", which is 7 characters. For example,
            // "OrderStatus_Column" becomes "OrderStatus".
            var mapped = raw.EndsWith("_Column") ? raw[..^7] : raw;
            // Inserts a space wherever a lowercase letter or digit is followed by an uppercase
            // letter. For example, "OrderStatus" becomes "Order Status" and "MyTable2Field"
            // becomes "My Table2 Field".
            return Regex.Replace(mapped, "(?<=[a-z0-9])(?=[A-Z])", " ");
        }

        // ── Rendering ──

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The whole page is passed into AdminPasswordCheck as a RenderFragment, so what that
            // component renders decides whether RenderPage runs. The integer arguments here and
            // below are render tree sequence numbers, which Blazor uses to match frames between
            // renders, so each call site keeps its own constant.
            builder.OpenComponent<AdminPasswordCheck>(0);
            builder.AddAttribute(1, StringTable.bhg(-874725807), (RenderFragment)RenderPage);
            builder.CloseComponent();
        }

        private void RenderPage(RenderTreeBuilder builder)
        {
            // Shown until OnInitializedAsync finishes, because ruleSet and DialogMetaTypes are not
            // ready before then.
            if (!isLoaded)
            {
                builder.OpenComponent<LoadingMessage>(2);
                builder.CloseComponent();
                return;
            }

            // Two NavigationLock components are emitted: the first receives HasUnsavedChanges, and
            // the second receives OnPageLeave as its location-changing callback.
            builder.OpenComponent<NavigationLock>(3);
            builder.AddComponentParameter(4, StringTable.bhg(-874757643), HasUnsavedChanges);
            builder.CloseComponent();
            builder.AddMarkupContent(5, StringTable.bhg(-874729517));
            builder.OpenComponent<NavigationLock>(6);
            builder.AddComponentParameter(7, StringTable.bhg(-874757675),
                EventCallback.Factory.Create<LocationChangingContext>(this, OnPageLeave));
            builder.CloseComponent();
            builder.AddMarkupContent(8, StringTable.bhg(-874757706));

            builder.OpenElement(9, StringTable.bhg(-874726976));
            builder.AddAttribute(10, StringTable.bhg(-874726982), StringTable.bhg(-874764486));
            builder.OpenElement(11, StringTable.bhg(-874726976));
            builder.AddAttribute(12, StringTable.bhg(-874726982), StringTable.bhg(-874735923));
            builder.OpenElement(13, StringTable.bhg(-874726976));
            builder.AddAttribute(14, StringTable.bhg(-874726982), StringTable.bhg(-874755565));

            // The grid binds to the live ruleSet.Rules list, with sorting and row selection turned
            // on. Its columns and row events come from RenderGridContent.
            builder.OpenComponent<SfGrid<CustomFlagRule>>(15);
            builder.AddComponentParameter(16, nameof(SfGrid<CustomFlagRule>.DataSource), ruleSet.Rules);
            builder.AddComponentParameter(17, nameof(SfGrid<CustomFlagRule>.AllowSorting), true);
            builder.AddComponentParameter(18, nameof(SfGrid<CustomFlagRule>.AllowSelection), true);
            builder.AddAttribute(19, nameof(SfGrid<CustomFlagRule>.ChildContent), (RenderFragment)RenderGridContent);
            // Stores the grid instance so the CRUD handlers can call Refresh; it stays null until
            // the first render has happened.
            builder.AddComponentReferenceCapture(65, component => grid = (SfGrid<CustomFlagRule>)component);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(66, StringTable.bhg(-874736825));

            builder.OpenElement(67, StringTable.bhg(-874726976));
            builder.AddAttribute(68, StringTable.bhg(-874726982), StringTable.bhg(-874755584));
            builder.OpenElement(69, StringTable.bhg(-874726976));
            builder.AddAttribute(70, StringTable.bhg(-874726982), StringTable.bhg(-874755565));

            builder.OpenComponent<SfButton>(71);
            builder.AddComponentParameter(72, StringTable.bhg(-874728474), StringTable.bhg(-874765869));
            builder.AddComponentParameter(73, StringTable.bhg(-874726835),
                EventCallback.Factory.Create<MouseEventArgs>(this, AddRuleClicked));
            builder.AddAttribute(74, StringTable.bhg(-874725807),
                (RenderFragment)(content => content.AddContent(75, StringTable.bhg(-874757076))));
            builder.CloseComponent();

            // Edit and Delete only make sense for a selected row, so they are rendered only while
            // selectedRule is set.
            if (selectedRule != null)
            {
                builder.OpenComponent<SfButton>(76);
                builder.AddComponentParameter(77, StringTable.bhg(-874728474), StringTable.bhg(-874756617));
                builder.AddComponentParameter(78, StringTable.bhg(-874726835),
                    EventCallback.Factory.Create<MouseEventArgs>(this, EditRuleClicked));
                builder.AddAttribute(79, StringTable.bhg(-874725807),
                    (RenderFragment)(content => content.AddContent(80, StringTable.bhg(-874757085))));
                builder.CloseComponent();
                builder.AddMarkupContent(81, StringTable.bhg(-874729153));
                builder.OpenComponent<SfButton>(82);
                builder.AddComponentParameter(83, StringTable.bhg(-874728474), StringTable.bhg(-874756652));
                builder.AddComponentParameter(84, StringTable.bhg(-874726835),
                    EventCallback.Factory.Create<MouseEventArgs>(this, DeleteRuleClicked));
                builder.AddAttribute(85, StringTable.bhg(-874725807),
                    (RenderFragment)(content => content.AddContent(86, StringTable.bhg(-874757101))));
                builder.CloseComponent();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The dialog is added to the tree only while showDialog is true, so it is rebuilt from
            // editRule each time it opens.
            if (showDialog)
            {
                builder.OpenComponent<SfDialog>(87);
                builder.AddComponentParameter(88, StringTable.bhg(-874727585), StringTable.bhg(-874757747));
                builder.AddComponentParameter(89, StringTable.bhg(-874727660), true);
                builder.AddComponentParameter(90, StringTable.bhg(-874727640), false);
                builder.AddComponentParameter(91, StringTable.bhg(-874727670), false);
                builder.AddComponentParameter(92, StringTable.bhg(-874729500),
                    IsNewRule ? StringTable.bhg(-874757787) : StringTable.bhg(-874757759));
                builder.AddComponentParameter(93, StringTable.bhg(-874728883), showDialog);
                // Two-way binding for visibility: when the dialog closes itself, the new value
                // flows back into showDialog.
                builder.AddComponentParameter(94, StringTable.bhg(-874735683),
                    EventCallback.Factory.Create<bool>(this, value => showDialog = value));
                builder.AddAttribute(95, StringTable.bhg(-874725807), (RenderFragment)RenderDialogContent);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Registers the row select and deselect handlers before the columns. Those handlers are
        /// the only place selectedRule is set from the grid.
        /// </summary>
        private void RenderGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<CustomFlagRule>>(20);
            builder.AddComponentParameter(21, StringTable.bhg(-874734520),
                EventCallback.Factory.Create<RowSelectEventArgs<CustomFlagRule>>(this, OnRowSelected));
            builder.AddComponentParameter(22, StringTable.bhg(-874734534),
                EventCallback.Factory.Create<RowDeselectEventArgs<CustomFlagRule>>(this, OnRowDeselected));
            builder.CloseComponent();
            builder.AddMarkupContent(23, StringTable.bhg(-874729153));
            builder.OpenComponent<GridColumns>(24);
            builder.AddAttribute(25, StringTable.bhg(-874725807), (RenderFragment)RenderGridColumns);
            builder.CloseComponent();
        }

        private void RenderGridColumns(RenderTreeBuilder builder)
        {
            // The first column shows each rule's Enabled flag through EnabledTemplate instead of
            // as plain text.
            builder.OpenComponent<GridColumn>(26);
            builder.AddComponentParameter(27, StringTable.bhg(-874728293), StringTable.bhg(-874757816));
            builder.AddComponentParameter(28, StringTable.bhg(-874728370), StringTable.bhg(-874757816));
            builder.AddComponentParameter(29, StringTable.bhg(-874727585), StringTable.bhg(-874727428));
            builder.AddComponentParameter(30, StringTable.bhg(-874726888), ColumnType.CheckBox);
            builder.AddAttribute(31, StringTable.bhg(-874727453), (RenderFragment<object>)EnabledTemplate);
            builder.CloseComponent();
            builder.AddMarkupContent(37, StringTable.bhg(-874729069));

            builder.OpenComponent<GridColumn>(38);
            builder.AddComponentParameter(39, StringTable.bhg(-874728293), StringTable.bhg(-874735403));
            builder.AddComponentParameter(40, StringTable.bhg(-874728370), StringTable.bhg(-874735403));
            builder.AddComponentParameter(41, StringTable.bhg(-874727585), StringTable.bhg(-874727447));
            builder.CloseComponent();
            builder.AddMarkupContent(42, StringTable.bhg(-874729069));

            builder.OpenComponent<GridColumn>(43);
            builder.AddComponentParameter(44, StringTable.bhg(-874728293), StringTable.bhg(-874757826));
            builder.AddComponentParameter(45, StringTable.bhg(-874728370), StringTable.bhg(-874757845));
            builder.AddComponentParameter(46, StringTable.bhg(-874727585), StringTable.bhg(-874728337));
            builder.AddAttribute(47, StringTable.bhg(-874727453), (RenderFragment<object>)(context => cell =>
            {
                // Grid templates receive the row as object, so it is cast back. The raw meta type
                // name is shown through GetMetaTypeDisplayName, with null treated as empty.
                var rule = context as CustomFlagRule;
                cell.AddContent(48, GetMetaTypeDisplayName(rule.TargetMetaType ?? string.Empty));
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(49, StringTable.bhg(-874729069));

            builder.OpenComponent<GridColumn>(50);
            builder.AddComponentParameter(51, StringTable.bhg(-874728293), StringTable.bhg(-874757867));
            builder.AddComponentParameter(52, StringTable.bhg(-874728370), StringTable.bhg(-874757867));
            builder.AddComponentParameter(53, StringTable.bhg(-874727585), StringTable.bhg(-874728912));
            builder.CloseComponent();
            builder.AddMarkupContent(54, StringTable.bhg(-874729069));

            builder.OpenComponent<GridColumn>(55);
            builder.AddComponentParameter(56, StringTable.bhg(-874728293), StringTable.bhg(-874757884));
            builder.AddComponentParameter(57, StringTable.bhg(-874728370), StringTable.bhg(-874757884));
            builder.AddComponentParameter(58, StringTable.bhg(-874727585), StringTable.bhg(-874727776));
            builder.CloseComponent();
            builder.AddMarkupContent(59, StringTable.bhg(-874729069));

            builder.OpenComponent<GridColumn>(60);
            builder.AddComponentParameter(61, StringTable.bhg(-874728370), StringTable.bhg(-874757896));
            builder.AddComponentParameter(62, StringTable.bhg(-874727585), StringTable.bhg(-874727776));
            builder.AddAttribute(63, StringTable.bhg(-874727453), (RenderFragment<object>)(context => cell =>
            {
                var rule = context as CustomFlagRule;
                // This column has no field binding and shows the number of conditions in the rule.
                cell.AddContent(64, rule.Conditions.Count);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Draws a disabled checkbox bound to rule.Enabled, so the grid shows the flag but toggling
        /// happens only in the dialog.
        /// </summary>
        private RenderFragment EnabledTemplate(object context) => cell =>
        {
            var rule = context as CustomFlagRule;
            cell.OpenComponent<SfCheckBox<bool>>(32);
            cell.AddComponentParameter(33, nameof(SfCheckBox<bool>.Disabled), true);
            cell.AddComponentParameter(34, nameof(SfCheckBox<bool>.Checked), rule.Enabled);
            cell.AddComponentParameter(35, nameof(SfCheckBox<bool>.CheckedChanged),
                EventCallback.Factory.Create<bool>(this, value => rule.Enabled = value));
            cell.AddComponentParameter(36, nameof(SfCheckBox<bool>.CheckedExpression),
                (Expression<Func<bool>>)(() => rule.Enabled));
            cell.CloseComponent();
        };

        /// <summary>
        /// Splits the dialog into a body from RenderDialogBody and a button row from
        /// RenderDialogButtons.
        /// </summary>
        private void RenderDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(96);
            builder.AddAttribute(97, StringTable.bhg(-874727719), (RenderFragment)RenderDialogBody);
            builder.CloseComponent();
            builder.AddMarkupContent(279, StringTable.bhg(-874729636));
            builder.OpenComponent<DialogButtons>(280);
            builder.AddAttribute(281, StringTable.bhg(-874725807), (RenderFragment)RenderDialogButtons);
            builder.CloseComponent();
        }

        /// <summary>
        /// Lays out the editor: name, description, target meta type, category, level and enabled,
        /// then a row per condition, then a row per detail property reference, then any validation
        /// messages. Every input writes straight into editRule or its child objects.
        /// </summary>
        private void RenderDialogBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(98, StringTable.bhg(-874726976));
            builder.AddAttribute(99, StringTable.bhg(-874726982), StringTable.bhg(-874756704));

            builder.OpenElement(100, StringTable.bhg(-874726976));
            builder.AddAttribute(101, StringTable.bhg(-874726982), StringTable.bhg(-874756722));
            builder.AddMarkupContent(102, StringTable.bhg(-874757911));
            builder.OpenElement(103, StringTable.bhg(-874726976));
            builder.AddAttribute(104, StringTable.bhg(-874726982), StringTable.bhg(-874722943));
            builder.OpenComponent<SfTextBox>(105);
            builder.AddComponentParameter(106, StringTable.bhg(-874726845), StringTable.bhg(-874757990));
            builder.AddComponentParameter(107, StringTable.bhg(-874726893), editRule.Name);
            builder.AddComponentParameter(108, StringTable.bhg(-874730234),
                EventCallback.Factory.Create<string>(this, value => editRule.Name = value));
            builder.AddComponentParameter(109, StringTable.bhg(-874730255),
                (Expression<Func<string>>)(() => editRule.Name));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(110, StringTable.bhg(-874729069));

            builder.OpenElement(111, StringTable.bhg(-874726976));
            builder.AddAttribute(112, StringTable.bhg(-874726982), StringTable.bhg(-874756722));
            builder.AddMarkupContent(113, StringTable.bhg(-874758025));
            builder.OpenElement(114, StringTable.bhg(-874726976));
            builder.AddAttribute(115, StringTable.bhg(-874726982), StringTable.bhg(-874722943));
            builder.OpenComponent<SfTextBox>(116);
            builder.AddComponentParameter(117, StringTable.bhg(-874726845), StringTable.bhg(-874758113));
            builder.AddComponentParameter(118, StringTable.bhg(-874726893), editRule.Description);
            builder.AddComponentParameter(119, StringTable.bhg(-874730234),
                EventCallback.Factory.Create<string>(this, value => editRule.Description = value));
            builder.AddComponentParameter(120, StringTable.bhg(-874730255),
                (Expression<Func<string>>)(() => editRule.Description));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(121, StringTable.bhg(-874729069));

            builder.OpenElement(122, StringTable.bhg(-874726976));
            builder.AddAttribute(123, StringTable.bhg(-874726982), StringTable.bhg(-874756722));
            builder.AddMarkupContent(124, StringTable.bhg(-874757125));
            builder.OpenElement(125, StringTable.bhg(-874726976));
            builder.AddAttribute(126, StringTable.bhg(-874726982), StringTable.bhg(-874722943));
            // The meta type dropdown lists DialogMetaTypes. Its value binding writes the raw name
            // into editRule.TargetMetaType, and its change event, wired in RenderMetaTypeSettings,
            // re-filters the properties.
            builder.OpenComponent<SfDropDownList<string, MetaTypeItem>>(127);
            builder.AddComponentParameter(128, StringTable.bhg(-874726905), DialogMetaTypes);
            builder.AddComponentParameter(129, StringTable.bhg(-874726845), StringTable.bhg(-874757213));
            builder.AddComponentParameter(130, StringTable.bhg(-874726893), editRule.TargetMetaType);
            builder.AddComponentParameter(131, StringTable.bhg(-874730234),
                EventCallback.Factory.Create<string>(this, value => editRule.TargetMetaType = value));
            builder.AddComponentParameter(132, StringTable.bhg(-874730255),
                (Expression<Func<string>>)(() => editRule.TargetMetaType));
            builder.AddAttribute(133, StringTable.bhg(-874725807), (RenderFragment)RenderMetaTypeSettings);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(140, StringTable.bhg(-874729069));

            builder.OpenElement(141, StringTable.bhg(-874726976));
            builder.AddAttribute(142, StringTable.bhg(-874726982), StringTable.bhg(-874756722));
            builder.AddMarkupContent(143, StringTable.bhg(-874757244));
            builder.OpenElement(144, StringTable.bhg(-874726976));
            builder.AddAttribute(145, StringTable.bhg(-874726982), StringTable.bhg(-874722943));
            // Offers Categories, which starts with Custom and leaves out unknown and flag_all.
            builder.OpenComponent<SfDropDownList<AnalysisFlagCategory, AnalysisFlagCategory>>(146);
            builder.AddComponentParameter(147, StringTable.bhg(-874726905), Categories);
            builder.AddComponentParameter(148, StringTable.bhg(-874726893), editRule.Category);
            builder.AddComponentParameter(149, StringTable.bhg(-874730234),
                EventCallback.Factory.Create<AnalysisFlagCategory>(this, value => editRule.Category = value));
            builder.AddComponentParameter(150, StringTable.bhg(-874730255),
                (Expression<Func<AnalysisFlagCategory>>)(() => editRule.Category));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(151, StringTable.bhg(-874729069));

            builder.OpenElement(152, StringTable.bhg(-874726976));
            builder.AddAttribute(153, StringTable.bhg(-874726982), StringTable.bhg(-874756722));
            builder.AddMarkupContent(154, StringTable.bhg(-874757327));
            builder.OpenElement(155, StringTable.bhg(-874726976));
            builder.AddAttribute(156, StringTable.bhg(-874726982), StringTable.bhg(-874722943));
            builder.OpenComponent<SfDropDownList<AnalysisFlagLevel, AnalysisFlagLevel>>(157);
            builder.AddComponentParameter(158, StringTable.bhg(-874726905), Levels);
            builder.AddComponentParameter(159, StringTable.bhg(-874726893), editRule.Level);
            builder.AddComponentParameter(160, StringTable.bhg(-874730234),
                EventCallback.Factory.Create<AnalysisFlagLevel>(this, value => editRule.Level = value));
            builder.AddComponentParameter(161, StringTable.bhg(-874730255),
                (Expression<Func<AnalysisFlagLevel>>)(() => editRule.Level));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(162, StringTable.bhg(-874729069));

            builder.OpenElement(163, StringTable.bhg(-874726976));
            builder.AddAttribute(164, StringTable.bhg(-874726982), StringTable.bhg(-874756722));
            builder.AddMarkupContent(165, StringTable.bhg(-874757405));
            builder.OpenElement(166, StringTable.bhg(-874726976));
            builder.AddAttribute(167, StringTable.bhg(-874726982), StringTable.bhg(-874722943));
            // The dialog's Enabled checkbox, unlike the grid's, is editable and writes into the
            // working copy.
            builder.OpenComponent<SfCheckBox<bool>>(168);
            builder.AddComponentParameter(169, nameof(SfCheckBox<bool>.Checked), editRule.Enabled);
            builder.AddComponentParameter(170, nameof(SfCheckBox<bool>.CheckedChanged),
                EventCallback.Factory.Create<bool>(this, value => editRule.Enabled = value));
            builder.AddComponentParameter(171, nameof(SfCheckBox<bool>.CheckedExpression),
                (Expression<Func<bool>>)(() => editRule.Enabled));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(172, StringTable.bhg(-874757489));
            builder.AddMarkupContent(173, StringTable.bhg(-874757560));

            // Each iteration renders one condition row: an optional connector, a property
            // dropdown, an operator dropdown, a value editor and a remove button.
            for (int i = 0; i < editRule.Conditions.Count; i++)
            {
                // The per-iteration copy gives each lambda below its own index; capturing i
                // directly would leave every lambda with the final value of the loop.
                int idx = i;
                var condition = editRule.Conditions[idx];
                // Computed once per row at render time. Changing the operator re-renders the
                // dialog, which switches the value editor.
                bool noValueNeeded = condition.Operator is ComparisonOperator.IsEmpty or ComparisonOperator.IsNotEmpty;
                // Empty when no property is picked or the property is not in FilteredProperties,
                // which sends the row to the plain text value editor.
                string propertyType = GetPropertyType(condition.PropertyName);

                builder.OpenElement(174, StringTable.bhg(-874726976));
                builder.AddAttribute(175, StringTable.bhg(-874726982), StringTable.bhg(-874757582));

                builder.OpenElement(176, StringTable.bhg(-874726976));
                builder.AddAttribute(177, StringTable.bhg(-874726982), StringTable.bhg(-874757620));
                // The first condition has no earlier condition to join with, so only later rows
                // get the connector dropdown. The wrapping element is still emitted, empty, for
                // the first row.
                if (idx > 0)
                {
                    builder.OpenComponent<SfDropDownList<ConditionLogic, ConditionLogic>>(178);
                    builder.AddComponentParameter(179, StringTable.bhg(-874726905), LogicOptions);
                    builder.AddComponentParameter(180, StringTable.bhg(-874726893), condition.Connector);
                    builder.AddComponentParameter(181, StringTable.bhg(-874730234),
                        EventCallback.Factory.Create<ConditionLogic>(this, value => condition.Connector = value));
                    builder.AddComponentParameter(182, StringTable.bhg(-874730255),
                        (Expression<Func<ConditionLogic>>)(() => condition.Connector));
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.AddMarkupContent(183, StringTable.bhg(-874734879));

                builder.OpenElement(184, StringTable.bhg(-874726976));
                builder.AddAttribute(185, StringTable.bhg(-874726982), StringTable.bhg(-874722955));
                // The property dropdown lists FilteredProperties, so its choices follow the target
                // meta type; its field settings are given inline in the fragment below.
                builder.OpenComponent<SfDropDownList<string, FlagRulePropertyInfo>>(186);
                builder.AddComponentParameter(187, StringTable.bhg(-874726905), FilteredProperties);
                builder.AddComponentParameter(188, StringTable.bhg(-874726845), StringTable.bhg(-874757632));
                builder.AddComponentParameter(189, StringTable.bhg(-874726893), condition.PropertyName);
                builder.AddComponentParameter(190, StringTable.bhg(-874730234),
                    EventCallback.Factory.Create<string>(this, value => condition.PropertyName = value));
                builder.AddComponentParameter(191, StringTable.bhg(-874730255),
                    (Expression<Func<string>>)(() => condition.PropertyName));
                builder.AddAttribute(192, StringTable.bhg(-874725807), (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListFieldSettings>(193);
                    settings.AddComponentParameter(194, StringTable.bhg(-874727580), StringTable.bhg(-874756099));
                    settings.AddComponentParameter(195, StringTable.bhg(-874726893), StringTable.bhg(-874756113));
                    settings.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(196, StringTable.bhg(-874734879));

                builder.OpenElement(197, StringTable.bhg(-874726976));
                builder.AddAttribute(198, StringTable.bhg(-874726982), StringTable.bhg(-874722955));
                builder.OpenComponent<SfDropDownList<ComparisonOperator, ComparisonOperator>>(199);
                builder.AddComponentParameter(200, StringTable.bhg(-874726905), Operators);
                builder.AddComponentParameter(201, StringTable.bhg(-874726893), condition.Operator);
                builder.AddComponentParameter(202, StringTable.bhg(-874730234),
                    EventCallback.Factory.Create<ComparisonOperator>(this, value => condition.Operator = value));
                builder.AddComponentParameter(203, StringTable.bhg(-874730255),
                    (Expression<Func<ComparisonOperator>>)(() => condition.Operator));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(204, StringTable.bhg(-874734879));

                builder.OpenElement(205, StringTable.bhg(-874726976));
                builder.AddAttribute(206, StringTable.bhg(-874726982), StringTable.bhg(-874722955));
                // For IsEmpty and IsNotEmpty a blank text box with no change callback is shown, so
                // nothing typed there reaches condition.Value.
                if (noValueNeeded)
                {
                    builder.OpenComponent<SfTextBox>(207);
                    builder.AddComponentParameter(208, StringTable.bhg(-874726893), string.Empty);
                    builder.AddComponentParameter(209, StringTable.bhg(-874757816), false);
                    builder.AddComponentParameter(210, StringTable.bhg(-874726845), string.Empty);
                    builder.CloseComponent();
                }
                else if (propertyType == StringTable.bhg(-874660361))
                {
                    // Used when the property's type name matches the string compared above; the
                    // value is then picked from BoolValues instead of typed.
                    builder.OpenComponent<SfDropDownList<string, string>>(211);
                    builder.AddComponentParameter(212, StringTable.bhg(-874726905), BoolValues);
                    builder.AddComponentParameter(213, StringTable.bhg(-874726845), StringTable.bhg(-874726893));
                    builder.AddComponentParameter(214, StringTable.bhg(-874726893), condition.Value);
                    builder.AddComponentParameter(215, StringTable.bhg(-874730234),
                        EventCallback.Factory.Create<string>(this, value => condition.Value = value));
                    builder.AddComponentParameter(216, StringTable.bhg(-874730255),
                        (Expression<Func<string>>)(() => condition.Value));
                    builder.CloseComponent();
                }
                else
                {
                    // Fallback for every other property type, and for conditions with no matching
                    // property: a free-text box bound to condition.Value.
                    builder.OpenComponent<SfTextBox>(217);
                    builder.AddComponentParameter(218, StringTable.bhg(-874726845), StringTable.bhg(-874726893));
                    builder.AddComponentParameter(219, StringTable.bhg(-874726893), condition.Value);
                    builder.AddComponentParameter(220, StringTable.bhg(-874730234),
                        EventCallback.Factory.Create<string>(this, value => condition.Value = value));
                    builder.AddComponentParameter(221, StringTable.bhg(-874730255),
                        (Expression<Func<string>>)(() => condition.Value));
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.AddMarkupContent(222, StringTable.bhg(-874734879));

                builder.OpenElement(223, StringTable.bhg(-874726976));
                builder.AddAttribute(224, StringTable.bhg(-874726982), StringTable.bhg(-874660379));
                builder.OpenComponent<SfButton>(225);
                builder.AddComponentParameter(226, StringTable.bhg(-874728474), StringTable.bhg(-874660391));
                // Uses the captured idx. RemoveCondition ignores indexes that fall out of range
                // after an earlier removal.
                builder.AddComponentParameter(227, StringTable.bhg(-874726835),
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveCondition(idx)));
                builder.AddAttribute(228, StringTable.bhg(-874725807),
                    (RenderFragment)(content => content.AddMarkupContent(229, StringTable.bhg(-874756134))));
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }

            // Appends a default condition; the dialog re-renders after the click and shows the new
            // row.
            builder.OpenComponent<SfButton>(230);
            builder.AddComponentParameter(231, StringTable.bhg(-874728474), StringTable.bhg(-874660421));
            builder.AddComponentParameter(232, StringTable.bhg(-874726835),
                EventCallback.Factory.Create<MouseEventArgs>(this, AddCondition));
            builder.AddAttribute(233, StringTable.bhg(-874725807),
                (RenderFragment)(content => content.AddContent(234, StringTable.bhg(-874756174))));
            builder.CloseComponent();

            builder.AddMarkupContent(235, StringTable.bhg(-874757489));
            builder.AddMarkupContent(236, StringTable.bhg(-874660456));
            builder.AddMarkupContent(237, StringTable.bhg(-874660509));

            // One row per detail property reference, each with a 1-based label, a property
            // dropdown over FilteredProperties and a remove button.
            for (int i = 0; i < editRule.DetailPropertyNames.Count; i++)
            {
                int idx = i;

                builder.OpenElement(238, StringTable.bhg(-874726976));
                builder.AddAttribute(239, StringTable.bhg(-874726982), StringTable.bhg(-874757582));

                builder.OpenElement(240, StringTable.bhg(-874726976));
                builder.AddAttribute(241, StringTable.bhg(-874726982), StringTable.bhg(-874757620));
                builder.OpenElement(242, StringTable.bhg(-874726724));
                builder.AddAttribute(243, StringTable.bhg(-874726982), StringTable.bhg(-874755435));
                builder.AddContent(244, StringTable.bhg(-874660656));
                // Labels are 1-based, so the first reference reads as number 1.
                builder.AddContent(245, idx + 1);
                builder.AddContent(246, StringTable.bhg(-874660664));
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(247, StringTable.bhg(-874734879));

                builder.OpenElement(248, StringTable.bhg(-874726976));
                builder.AddAttribute(249, StringTable.bhg(-874726982), StringTable.bhg(-874722943));
                builder.OpenComponent<SfDropDownList<string, FlagRulePropertyInfo>>(250);
                builder.AddComponentParameter(251, StringTable.bhg(-874726905), FilteredProperties);
                builder.AddComponentParameter(252, StringTable.bhg(-874726845), StringTable.bhg(-874757632));
                // The dropdown reads and writes the list slot by the captured idx, since the
                // entries are strings and cannot be bound by reference.
                builder.AddComponentParameter(253, StringTable.bhg(-874726893), editRule.DetailPropertyNames[idx]);
                builder.AddComponentParameter(254, StringTable.bhg(-874730234),
                    EventCallback.Factory.Create<string>(this, value => editRule.DetailPropertyNames[idx] = value));
                builder.AddComponentParameter(255, StringTable.bhg(-874730255),
                    (Expression<Func<string>>)(() => editRule.DetailPropertyNames[idx]));
                builder.AddAttribute(256, StringTable.bhg(-874725807), (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListFieldSettings>(257);
                    settings.AddComponentParameter(258, StringTable.bhg(-874727580), StringTable.bhg(-874756099));
                    settings.AddComponentParameter(259, StringTable.bhg(-874726893), StringTable.bhg(-874756113));
                    settings.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(260, StringTable.bhg(-874734879));

                builder.OpenElement(261, StringTable.bhg(-874726976));
                builder.AddAttribute(262, StringTable.bhg(-874726982), StringTable.bhg(-874660379));
                builder.OpenComponent<SfButton>(263);
                builder.AddComponentParameter(264, StringTable.bhg(-874728474), StringTable.bhg(-874660391));
                // Removing shifts later entries down by one; the next render rebuilds the rows
                // with new indexes.
                builder.AddComponentParameter(265, StringTable.bhg(-874726835),
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveDetailRef(idx)));
                builder.AddAttribute(266, StringTable.bhg(-874725807),
                    (RenderFragment)(content => content.AddMarkupContent(267, StringTable.bhg(-874756134))));
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }

            // Adds an empty reference; ValidateRule does not check these entries, so a blank one
            // can be saved.
            builder.OpenComponent<SfButton>(268);
            builder.AddComponentParameter(269, StringTable.bhg(-874728474), StringTable.bhg(-874660421));
            builder.AddComponentParameter(270, StringTable.bhg(-874726835),
                EventCallback.Factory.Create<MouseEventArgs>(this, AddDetailRef));
            builder.AddAttribute(271, StringTable.bhg(-874725807),
                (RenderFragment)(content => content.AddContent(272, StringTable.bhg(-874756194))));
            builder.CloseComponent();

            // The messages block appears only after a failed Save and lists each message from
            // ValidateRule in order.
            if (validationErrors.Count > 0)
            {
                builder.OpenElement(273, StringTable.bhg(-874726976));
                builder.AddAttribute(274, StringTable.bhg(-874726982), StringTable.bhg(-874660672));
                builder.OpenElement(275, StringTable.bhg(-874715958));
                builder.AddAttribute(276, StringTable.bhg(-874726982), StringTable.bhg(-874756965));
                foreach (var error in validationErrors)
                {
                    builder.OpenElement(277, StringTable.bhg(-874741291));
                    builder.AddContent(278, error);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Supplies the dropdown field mapping for MetaTypeItem and the change handler that runs
        /// OnTargetMetaTypesChange.
        /// </summary>
        private void RenderMetaTypeSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DropDownListFieldSettings>(134);
            builder.AddComponentParameter(135, StringTable.bhg(-874727580), StringTable.bhg(-874756099));
            builder.AddComponentParameter(136, StringTable.bhg(-874726893), StringTable.bhg(-874726893));
            builder.CloseComponent();
            builder.AddMarkupContent(137, StringTable.bhg(-874737782));
            builder.OpenComponent<DropDownListEvents<string, MetaTypeItem>>(138);
            // This change event, not the value binding, is what blanks conditions and detail
            // references that no longer fit the new type.
            builder.AddComponentParameter(139, StringTable.bhg(-874727523),
                EventCallback.Factory.Create<ChangeEventArgs<string, MetaTypeItem>>(this, OnTargetMetaTypesChange));
            builder.CloseComponent();
        }

        /// <summary>
        /// The first button runs validation and save through OnSaveClick. The second calls
        /// CancelClicked, which closes the dialog without touching ruleSet.
        /// </summary>
        private void RenderDialogButtons(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogButton>(282);
            builder.AddComponentParameter(283, StringTable.bhg(-874727719), StringTable.bhg(-874660701));
            builder.AddComponentParameter(284, StringTable.bhg(-874729259), true);
            builder.AddComponentParameter(285, StringTable.bhg(-874729275),
                EventCallback.Factory.Create<MouseEventArgs>(this, OnSaveClick));
            builder.CloseComponent();
            builder.AddMarkupContent(286, StringTable.bhg(-874728412));
            builder.OpenComponent<DialogButton>(287);
            builder.AddComponentParameter(288, StringTable.bhg(-874727719), StringTable.bhg(-874759224));
            builder.AddComponentParameter(289, StringTable.bhg(-874729275),
                EventCallback.Factory.Create<MouseEventArgs>(this, CancelClicked));
            builder.CloseComponent();
        }

        /// <summary>
        /// Dropdown entry for the target meta type: Value is the raw name stored in TargetMetaType,
        /// and DisplayName is the label built by GetMetaTypeDisplayName.
        /// </summary>
        private sealed class MetaTypeItem
        {
            public string Value { get; set; } = string.Empty;
            public string DisplayName { get; set; } = string.Empty;
        }

    }
}

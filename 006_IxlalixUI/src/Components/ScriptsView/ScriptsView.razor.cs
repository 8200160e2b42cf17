/*
 * Shows a script split into named sections, one tab per section, with syntax-colored content, a
 * literal case-insensitive text search and dark or light theming. On initialization it reads the
 * dark-mode preference, fetches the script view model for CollectorId, cuts its text into sections
 * at marker lines and colorizes each one. After the first render it registers with JavaScript so
 * theme changes call back into OnThemeChanged. Search runs in C# to build an ordered match list
 * and per-section counts, while JavaScript functions mark the matches in the page from the search
 * text and the current match's position within its section. Moving to a match selects its tab
 * first, waits briefly, then re-highlights.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Product;
using Ixlalix.UI.Model.User;
using Ixlalix.UI.Service;
using Ixlalix.UI.Service.ScriptLog;
using Ixlalix.UI.Resources.Components;
using Ixlalix.Shared.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

namespace Ixlalix.UI.Components.ScriptsView;

/// <summary>
/// Renders the whole tree by hand in BuildRenderTree and keeps all search and selection state in
/// the fields below, so every handler changes these fields and then relies on a re-render.
/// </summary>
public class ScriptsView : BaseView, IDisposable
{
    [CascadingParameter]
    public Preferences? Preferences { get; set; }
    [Inject]
    private IJSRuntime JSRuntime { get; set; } = default!;
    [Inject]
    private IProfileService ProfileService { get; set; } = default!;
    [Inject]
    private IAnalysisService AnalysisService { get; set; } = default!;
    [Inject]
    private ScriptColorizer ScriptColorizer { get; set; } = default!;

    /// <summary>
    /// Seeded from stored preferences, then updated by the JavaScript theme listener; it only
    /// chooses the container background color.
    /// </summary>
    private bool _isDarkMode;
    /// <summary>
    /// Created before the first render so it is ready to hand to JavaScript in OnAfterRenderAsync;
    /// released in Dispose.
    /// </summary>
    private DotNetObjectReference<ScriptsView>? _dotNetRef;

    public EventCallback<SelectEventArgs> Selected { get; set; }
    /// <summary>
    /// When non-empty, the render shows only this message, or the localized access-denied text, in
    /// place of the tabs.
    /// </summary>
    private string _errorMessage = string.Empty;

    /// <summary>
    /// Null until LoadData finishes; after that it is a list, empty when there is no script
    /// content.
    /// </summary>
    private List<ScriptSectionView>? _scriptSections;
    /// <summary>
    /// Shown in the header bar; set to the first section on load and to the chosen section on each
    /// tab selection.
    /// </summary>
    private string _selectedScriptSection = string.Empty;

    private string _searchText = string.Empty;
    /// <summary>
    /// Holds matches from all sections, in section order and then text order, so each entry's
    /// position equals its Index.
    /// </summary>
    private List<SearchMatch> _searchMatches = new();
    /// <summary>
    /// -1 means no current match; otherwise a position in _searchMatches, shown one-based as "n of
    /// total".
    /// </summary>
    private int _currentMatchIndex = -1;
    
    /// <summary>
    /// Filled by the component reference capture during render, so NavigateToMatch does nothing
    /// while it is still null.
    /// </summary>
    private SfTab? _tab;

    /// <summary>
    /// IsInitialized is set only after both awaits finish, so the loading message stays up until
    /// sections are loaded and colorized.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        _dotNetRef = DotNetObjectReference.Create(this);

        var preferences = await ProfileService.GetPreferences();
        _isDarkMode = preferences.DarkMode;

        await LoadData();

        IsInitialized = true;
    }

    /// <summary>
    /// The listener is registered once, on the first render, using the reference made during
    /// initialization.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRenderParam)
    {
        await base.OnAfterRenderAsync(firstRenderParam);

        if (firstRenderParam)
        {
            await JSRuntime.InvokeVoidAsync("registerThemeListener", _dotNetRef);
        }
    }

    /// <summary>
    /// Called from JavaScript. It re-renders only when the theme actually changes, and goes through
    /// InvokeAsync so the re-render runs on the renderer's context.
    /// </summary>
    [JSInvokable]
    public void OnThemeChanged(bool isDark)
    {
        if (_isDarkMode != isDark)
        {
            _isDarkMode = isDark;
            InvokeAsync(StateHasChanged);
        }
    }

    /// <summary>
    /// The unregister call is not awaited; its task is discarded so Dispose stays synchronous.
    /// </summary>
    public void Dispose()
    {
        _ = JSRuntime.InvokeVoidAsync("unregisterThemeListener");
        _dotNetRef?.Dispose();
    }

    /// <summary>
    /// Only the first view model is used. When there is none, null content gives an empty section
    /// list and no tabs. Sections are colorized one after another, and the header starts on the
    /// first section's name.
    /// </summary>
    private async Task LoadData()
    {
        var viewModels = await AnalysisService.GetViewAsync<ScriptViewModel>(CollectorId);
        var viewModel = viewModels.FirstOrDefault();

        _errorMessage = viewModel?.Error;

        _scriptSections = await CreateScriptSections(viewModel?.ScriptContent);

        if (_scriptSections != null)
        {
            foreach (var section in _scriptSections)
            {
                section.ColorizedContent = await ScriptColorizer.ColorizeAsync(section.ScriptSectionContent);
            }
        }

        if (_scriptSections != null && _scriptSections.Count > 0)
        {
            _selectedScriptSection = _scriptSections[0].SectionDisplayName;
        }
    }

    /// <summary>
    /// Splits on either separator string. Each line that starts with the marker opens a new section
    /// named by the rest of that line, trimmed. Lines before the first marker are dropped because
    /// no builder exists yet. Example: lines "x", marker+" Setup", "a", "b", "", marker+" Run", "c"
    /// give section "Setup" holding "a", newline, "b" (trailing blank trimmed) and section "Run"
    /// holding "c". Repeated names become separate sections. No real asynchronous work happens; the
    /// result is wrapped in a completed task.
    /// </summary>
    private async Task<List<ScriptSectionView>> CreateScriptSections(string? scriptContent)
    {
        var sections = new List<ScriptSectionView>();

        if (string.IsNullOrEmpty(scriptContent))
        {
            return sections;
        }

        var sectionMarker = "SECTION_MARKER";
        var lines = scriptContent.Split(new[] { "LINE_BREAK_1", "LINE_BREAK_2" }, StringSplitOptions.None);

        ScriptSectionView? currentSection = null;
        StringBuilder? sectionBuilder = null;

        foreach (var line in lines)
        {
            if (line.StartsWith(sectionMarker))
            {
                // Closes the section in progress before the new marker starts the next one.
                if (currentSection != null && sectionBuilder != null)
                {
                    currentSection.ScriptSectionContent = sectionBuilder.ToString().TrimEnd();
                    sections.Add(currentSection);
                }

                // Text after the marker is the tab name; a marker with nothing after it gives an
                // empty name.
                var sectionName = line.Substring(sectionMarker.Length).Trim();
                currentSection = new ScriptSectionView { SectionDisplayName = sectionName };
                sectionBuilder = new StringBuilder();
            }
            else if (sectionBuilder != null)
            {
                // AppendLine rejoins lines with the environment newline, whichever separator split
                // them.
                sectionBuilder.AppendLine(line);
            }
        }

        // The last section has no marker after it, so it is flushed here; without this it would be
        // lost.
        if (currentSection != null && sectionBuilder != null)
        {
            currentSection.ScriptSectionContent = sectionBuilder.ToString().TrimEnd();
            sections.Add(currentSection);
        }

        return await Task.FromResult(sections);
    }

    /// <summary>
    /// The bound check ignores indexes past the section list. After the header updates, any active
    /// search is re-highlighted so the new tab's content gets marked too.
    /// </summary>
    protected async void OnTabSelected(SelectEventArgs args)
    {
        if (_scriptSections != null && args.SelectedIndex < _scriptSections.Count)
        {
            _selectedScriptSection = _scriptSections[args.SelectedIndex].SectionDisplayName;
            StateHasChanged();

            // If there's a search, restore highlights after tab is rendered
            if (_searchMatches.Count > 0)
            {
                // Gives the newly selected tab's content time to render before JavaScript looks
                // for text to mark.
                await Task.Delay(100); // Wait for tab content to render
                await RefreshHighlights();
            }
        }
    }

    /// <summary>
    /// Blank or whitespace input resets every piece of search state, including per-section counts
    /// shown in tab headers, and clears marks in the page; any other value is stored and searched.
    /// </summary>
    protected async void OnSearchValueChange(Syncfusion.Blazor.Inputs.ChangedEventArgs args)
    {
        if (string.IsNullOrWhiteSpace(args?.Value?.ToString()))
        {
            _searchText = string.Empty;
            _searchMatches.Clear();
            _currentMatchIndex = -1;
            if (_scriptSections != null)
            {
                foreach (var section in _scriptSections)
                {
                    section.MatchCount = 0;
                }
            }
            await JSRuntime.InvokeVoidAsync("clearSearch");
            StateHasChanged();
            return;
        }

        _searchText = args.Value.ToString();
        await ProcessSearch();
    }

    /// <summary>
    /// Rebuilds all matches from scratch. Each section's MatchCount is reset and recounted for its
    /// tab header, and globalIndex runs across sections. Example: "foo" twice in section 0 and once
    /// in section 1 gives Index 0 and 1 in section 0 and Index 2 in section 1, counts 2 and 1, and
    /// current match 0.
    /// </summary>
    private async Task ProcessSearch()
    {
        if (string.IsNullOrWhiteSpace(_searchText) || _scriptSections == null || !_scriptSections.Any())

        {
            return;
        }

        // Clear existing matches
        _searchMatches.Clear();
        _currentMatchIndex = -1;

        try
        {
            int globalIndex = 0;

            // Search through each section
            for (int sectionIndex = 0; sectionIndex < _scriptSections.Count; sectionIndex++)
            {
                var section = _scriptSections[sectionIndex];
                var sectionContent = section.ScriptSectionContent;
                section.MatchCount = 0;

                // Find all matches in this section
                var matches = FindMatches(sectionContent, _searchText);
                
                foreach (var match in matches)
                {
                    _searchMatches.Add(new SearchMatch
                    {
                        SectionIndex = sectionIndex,
                        SectionName = section.SectionDisplayName,
                        StartIndex = match.Index,
                        Length = match.Length,
                        LineNumber = GetLineNumber(sectionContent, match.Index),
                        Index = globalIndex++
                    });
                    
                    section.MatchCount++;
                }
            }

            // Navigate to first match if any found
            if (_searchMatches.Count > 0)
            {
                // This first pass runs while _currentMatchIndex is still -1, so JavaScript gets -1
                // as the position; NavigateToMatch then highlights again with the real position.
                await HighlightSearchMatches();
                _currentMatchIndex = 0;
                await NavigateToMatch(_currentMatchIndex);
            }
            else
            {
                // Clear highlights when no matches found
                await ClearSearchHighlights();
                // Re-renders so zeroed tab counts and the "(no results)" note appear.
                StateHasChanged();
            }
        }
        catch (Exception ex)
        {
            // A regex timeout or interop failure is only written to the console; matches gathered
            // before it stay in the list.
            Console.WriteLine("Error processing search: " + ex.Message);
        }
    }

    /// <summary>
    /// Escaping makes the search text literal, so characters like "." or "(" match themselves.
    /// Matches do not overlap: "aa" in "aaa" gives one match at 0. ToList runs the search here, so
    /// a match taking over 500 ms throws inside ProcessSearch's try.
    /// </summary>
    private List<System.Text.RegularExpressions.Match> FindMatches(string content, string searchText)
    {
        // Use regex with case-insensitive flag
        var pattern = System.Text.RegularExpressions.Regex.Escape(searchText);
        var regex = new System.Text.RegularExpressions.Regex(pattern, 
            System.Text.RegularExpressions.RegexOptions.IgnoreCase, 
            TimeSpan.FromMilliseconds(500));
        
        return regex.Matches(content).Cast<System.Text.RegularExpressions.Match>().ToList();
    }

    private int GetLineNumber(string content, int index)
    {
        return content.Substring(0, Math.Min(index, content.Length))
                     .Count(c => c == '\n') + 1;
    }

    private async Task HighlightSearchMatches()
    {
        try
        {
            // JavaScript receives the text to mark plus which match within the visible section is
            // current, not the global index.
            var highlightIndex = GetCurrentHighlightIndex();
            await JSRuntime.InvokeVoidAsync("highlightSearchMatches", _searchText, highlightIndex);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error highlighting search matches: " + ex.Message);
        }
    }

    private async Task ClearSearchHighlights()
    {
        try
        {
            await JSRuntime.InvokeVoidAsync("clearSearch");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error clearing search highlights: " + ex.Message);
        }
    }

    private async Task RefreshHighlights()
    {
        await HighlightSearchMatches();
    }

    /// <summary>
    /// Returns the current match's position among matches of its own section, ordered by global
    /// Index, or -1 when there is no current match. Example: with Index 0 and 1 in section 0 and
    /// Index 2 in section 1, current match 2 gives 0 and current match 1 gives 1.
    /// </summary>
    private int GetCurrentHighlightIndex()
    {
        if (_currentMatchIndex < 0 || _currentMatchIndex >= _searchMatches.Count)
        {
            return -1;
        }

        var currentMatch = _searchMatches[_currentMatchIndex];
        
        // Calculate how many matches come before this one in the current section
        var matchesInSection = _searchMatches
            .Where(m => m.SectionIndex == currentMatch.SectionIndex)
            .OrderBy(m => m.Index)
            .ToList();
        
        var highlightIndex = matchesInSection.FindIndex(m => m.Index == currentMatch.Index);
        
        return highlightIndex;
    }

    private async Task NavigateToNext()
    {
        if (_searchMatches.Count == 0)
            return;

        // Wraps past the end: with 3 matches, from 2 it goes to 0.
        _currentMatchIndex = (_currentMatchIndex + 1) % _searchMatches.Count;
        await NavigateToMatch(_currentMatchIndex);
    }

    private async Task NavigateToPrevious()
    {
        if (_searchMatches.Count == 0)
            return;

        // Adding Count before the modulo keeps the result non-negative: with 3 matches, from 0 it
        // goes to (0 - 1 + 3) % 3 = 2.
        _currentMatchIndex = (_currentMatchIndex - 1 + _searchMatches.Count) % _searchMatches.Count;
        await NavigateToMatch(_currentMatchIndex);
    }

    /// <summary>
    /// Indexes outside the list are ignored. The match's SectionIndex is used as the tab index,
    /// which holds because tabs are built from _scriptSections in list order.
    /// </summary>
    private async Task NavigateToMatch(int matchIndex)
    {
        if (matchIndex < 0 || matchIndex >= _searchMatches.Count)
        {
            return;
        }

        var match = _searchMatches[matchIndex];
        
        if (_tab != null)
        {
            // Switch to the correct tab
            await _tab.SelectAsync(match.SectionIndex);
            
            // Small delay to ensure tab content is rendered
            await Task.Delay(100);
            
            // Highlight all matches
            await HighlightSearchMatches();
        }
    }

    /// <summary>
    /// Sequence numbers are fixed constants per source position so the renderer can pair frames
    /// between renders. Three outcomes: a loading message before initialization, an error message,
    /// or the header bar with search controls above the section tabs.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HeadContent>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenElement(2, "meta");
            __builder2.AddAttribute(3, "name", "Ixlalix");
            // Page meta tag carrying the product version.
            __builder2.AddAttribute(4, "content", "SciptsView" + ProductInfo.Version);
            __builder2.CloseElement();
        }));
        builder.CloseComponent();

        if (!IsInitialized)
        {
            builder.OpenComponent<LoadingMessage>(5);
            builder.CloseComponent();
            return;
        }

        if (!string.IsNullOrEmpty(_errorMessage))
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "fill parent-container align-center-container"); ;
            builder.OpenElement(8, "span");
            // Only the exact text "Access Denied" is swapped for the localized resource; any other
            // error shows as given.
            builder.AddContent(9, _errorMessage == "Access Denied" ? ScriptsViewResources.Text_AccessDenied : _errorMessage);
            builder.CloseElement();
            builder.CloseElement();
            return;
        }

        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "fill parent-container");
            // Background follows _isDarkMode, which OnThemeChanged keeps current.
            builder.AddAttribute(12, "style", "overflow: hidden; padding: 2px; " + (_isDarkMode ? "background-color: #1f1f1f;" : "background-color: #fafafa;"));

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "layout-vertical fill");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "style", "height: 50px; background-color: #516ff680; display: flex; align-items: center; padding: 0.5rem;");

            // Opens a flex row as raw markup; its closing tag comes in the markup block added with
            // sequence 54.
            builder.AddMarkupContent(17,
                """
                <div style="
                    display: flex; 
                    align-items: center; 
                    gap: 0.5rem;
                ">
                """);

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "style", "flex: 1");
            // Header shows the selected section's name.
            builder.AddContent(20, _selectedScriptSection);
            builder.CloseElement();

            // Search TextBox
            builder.AddMarkupContent(21,
            """
                <div style="
                    flex: 0 0 13rem;
                    display: flex;
                    align-items: center;
                    gap: 0.5rem;
                ">
                    <span>
                        <img src="_content/Ixlalix.UI/icons/search.svg" 
                            class="search-icon"
                            alt="Folder icon" >
                    </span>
                    <span>
                """);

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "style", "flex: 1");
            builder.OpenComponent<SfTextBox>(24);
            builder.AddComponentParameter(25, "Placeholder", "Search Script View");
            // ValueChange runs the search, while ValueChanged and ValueExpression keep _searchText
            // bound to the box.
            builder.AddComponentParameter(26, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, OnSearchValueChange));
            builder.AddComponentParameter(27, "ShowClearButton", true);
            builder.AddComponentParameter(28, "Value", _searchText);
            builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => _searchText = newValue));
            builder.AddComponentParameter(30, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => _searchText));
            builder.CloseComponent();

            builder.AddMarkupContent(31,
            """
                    </span>
                    <span>
                        
                """);

            builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(32);
            // The button reruns the search with the text already in _searchText.
            builder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ProcessSearch()));
            builder.AddComponentParameter(34, "CssClass", "e-icons e-search");
            builder.AddAttribute(35, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddMarkupContent(36, "Search");
            }));
            builder.CloseComponent();

            // Match count and navigation
            if (_searchMatches.Count > 0)
            {
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "style", "display: flex; align-items: center; gap: 0.5rem; margin-left: 1rem;");
                
                // Match count
                builder.OpenElement(39, "span");
                builder.AddContent(40, _currentMatchIndex + 1);
                builder.AddContent(41, " of ");
                builder.AddContent(42, _searchMatches.Count);
                builder.CloseElement();
                
                // Up arrow
                builder.AddMarkupContent(43, " ");
                builder.OpenElement(44, "span");
                builder.AddAttribute(45, "class", "pointer");
                // Previous and next wrap around the match list.
                builder.AddAttribute(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToPrevious));
                builder.AddMarkupContent(47,
                    """
                    <img src="_content/Ixlalix.UI/icons/arrow_up.svg" 
                        class="search-icon" 
                        alt="Previous match">
                    """);
                builder.CloseElement();
                
                // Down arrow
                builder.AddMarkupContent(48, " ");
                builder.OpenElement(49, "span");
                builder.AddAttribute(50, "class", "pointer");
                builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToNext));
                builder.AddMarkupContent(52,
                    """
                    <img src="_content/Ixlalix.UI/icons/arrow_down.svg" 
                        class="search-icon" 
                        alt="Next match">
                """);
                builder.CloseElement();
                
                builder.CloseElement();
            }
            else if (_currentMatchIndex == -1 && !string.IsNullOrEmpty(_searchText))
            {
                builder.AddMarkupContent(53,    
                """
                    <div style="margin-left: 1rem;">
                        (no results)
                    </div>
                """);
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(54,
                """
                </div>
                <div class="scriptTabContainer" style="flex: 1; overflow-y: auto;">
                """);

#pragma warning disable BL0005
            // Tabs sit on the left with persistence turned off, so selection always starts from
            // the first tab.
            builder.OpenComponent<SfTab>(55);
            builder.AddComponentParameter(56, "CssClass", "default");
            builder.AddComponentParameter(57, "EnablePersistence", false);
            builder.AddComponentParameter(58, "HeaderPlacement", HeaderPosition.Left);
            builder.AddComponentParameter(59, "Height", "100vh");
            builder.AddComponentParameter(60, "Width", "100vh");
            builder.AddComponentParameter(61, "OverflowMode", OverflowMode.Scrollable);
            builder.AddAttribute(62, "ChildContent", (RenderFragment)(parameters =>
                {

                    parameters.OpenComponent<TabAnimationSettings>(63);
                    parameters.AddAttribute(64, "ChildContent", (RenderFragment)((__builder3) =>
                    {
                        __builder3.OpenComponent<TabAnimationPrevious>(65);
                        __builder3.AddComponentParameter(66, "Effect", Syncfusion.Blazor.AnimationEffect.FadeIn);
                        __builder3.CloseComponent();

                        __builder3.AddMarkupContent(67, "");
                        __builder3.OpenComponent<TabAnimationNext>(68);
                        __builder3.AddComponentParameter(69, "Effect", Syncfusion.Blazor.AnimationEffect.FadeIn);
                        __builder3.CloseComponent();
                    }));
                    parameters.CloseComponent();
#pragma warning restore BL0005

                    parameters.AddMarkupContent(70,
                        """
                        
                        """);
                    parameters.OpenComponent<TabEvents>(71);
                    // Tab changes go to OnTabSelected, which updates the header and restores
                    // highlights.
                    parameters.AddComponentParameter(72, "Selected", EventCallback.Factory.Create<SelectEventArgs>(this, OnTabSelected));
                    parameters.CloseComponent();

                    parameters.AddMarkupContent(73,
                        """
                        
                        """);
#pragma warning disable BL0005
                    parameters.OpenComponent<TabItems>(74);
                    parameters.AddAttribute(75, "ChildContent", (RenderFragment)(itemsParams =>
                    {
                        // One tab per section in list order, which keeps tab indexes equal to
                        // SearchMatch.SectionIndex.
                        if (_scriptSections is { Count: > 0 })
                        {
                            for (int i = 0; i < _scriptSections.Count; i++)
                            {
                                var item = _scriptSections[i];
                                itemsParams.OpenComponent<TabItem>(76);
                                itemsParams.AddAttribute(77, "HeaderTemplate", (RenderFragment)(__builder4 =>
                                {
                                    __builder4.OpenElement(78, "div");
                                    __builder4.AddAttribute(79, "style", "text-align: left;");

                                    __builder4.OpenElement(80, "span");
                                    __builder4.AddAttribute(81, "style", "display: block;");
                                    __builder4.AddContent(82, item.SectionDisplayName);
                                    __builder4.CloseElement();

                                    // Per-section match count appears under the tab name only when
                                    // above zero.
                                    if (item.MatchCount > 0)
                                    {
                                        __builder4.OpenElement(83, "span");
                                        __builder4.AddAttribute(84, "style", "display: block; font-size: x-small;");
                                        __builder4.AddContent(85, item.MatchCount);
                                        __builder4.CloseElement();
                                    }

                                    __builder4.CloseElement();
                                }));
                                itemsParams.AddAttribute(86, "ContentTemplate", (RenderFragment)(__builder4 =>
                                {
                                    __builder4.OpenElement(87, "div");
                                    __builder4.AddAttribute(88, "style", "text-align: left; position: relative;");
                                    // Element id comes from the section name with spaces turned
                                    // into hyphens; the key ties the element to that name across
                                    // re-renders.
                                    __builder4.AddAttribute(89, "id", "viewContent_" + item.SectionDisplayName.Replace(' ', '-'));
                                    __builder4.SetKey(item.SectionDisplayName);
                                    // Colorized content is inserted as raw markup so the
                                    // colorizer's HTML takes effect instead of showing as text.
                                    __builder4.AddContent(90, (MarkupString)item.ColorizedContent);
                                    __builder4.CloseElement();
                                }));
                                itemsParams.CloseComponent();
                            }
                        }
                    }));
                    parameters.CloseComponent();
#pragma warning restore BL0005

                }));
            // Captures the tab component so NavigateToMatch can select tabs from code.
            builder.AddComponentReferenceCapture(91, value => _tab = (SfTab)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(92,
                """
                        </div>
                    </div>
                </div>
                """);
        }
    }
}

/// <summary>
/// One tab: its name, the plain text that search runs over, the colorized HTML that is displayed,
/// and the match count for the current search.
/// </summary>
public record ScriptSectionView()
{
    public string SectionDisplayName { get; set; } = default!;
    public string ScriptSectionContent { get; set; } = default!;
    public string ColorizedContent { get; set; } = default!;
    public int MatchCount { get; set; } = 0;
}

/// <summary>
/// One search hit: StartIndex and Length point into the section's plain content, and Index is its
/// position in the overall match list.
/// </summary>
public record SearchMatch
{
    public int SectionIndex { get; set; }
    public string SectionName { get; set; } = default!;
    public int StartIndex { get; set; }
    public int Length { get; set; }
    public int LineNumber { get; set; }
    public int Index { get; set; }
}

/*
 * Renders an admin settings panel with three text boxes for the user, project manager and admin
 * group lists, and two boolean toggles for collection visibility, all backed by the configuration
 * service. OnInitializedAsync copies the stored settings into private fields, and BuildRenderTree
 * binds each field two ways to its control. Each group box has three more callbacks. The
 * ValueChange callback sanitises and saves the new text. The input callback asks a JavaScript
 * function whether the text is valid. The blur callback re-sanitises the field. The input and blur
 * callbacks write a message into the matching _last field, which BuildGroupSection shows under the
 * box. Each toggle saves its new bool straight to configuration.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Resources.Components;
using Syncfusion.Blazor.Inputs;

namespace Ixlalix.UI.Components.Admin;

public class UISecurityOptions : ComponentBase
{
    /// <summary>
    /// Set after the first load, so a repeated OnInitializedAsync call keeps the values being
    /// edited instead of reloading them from configuration.
    /// </summary>
    private bool _isInitialized = false;

    private string _myUserGroup = string.Empty;
    private string _myAdminGroup = string.Empty;
    private string _myProjectManagerGroup = string.Empty;
    /// <summary>
    /// These three fields hold the message shown under each group box, not an earlier value. Empty
    /// means no message, because BuildGroupSection emits the message element only for non-empty
    /// text.
    /// </summary>
    private string _lastMyUserGroup = string.Empty;
    private string _lastMyAdminGroup = string.Empty;
    private string _lastMyProjectManagerGroup = string.Empty;
    /// <summary>
    /// Bound two ways to the toggles. The stored setting changes only in the ChangeEventArgs
    /// handlers, not through this binding.
    /// </summary>
    private bool _showImportedCollections = false;
    private bool _showOfflineCollections = false;

    /// <summary>
    /// Filled in by the framework before initialisation. JS runs the isValidString check,
    /// DataSanitationService does the XSSSanitizeData cleaning, and UserConfigurationService loads
    /// and persists the settings.
    /// </summary>
    [Inject] private IJSRuntime? JS { get; set; }
    [Inject] private IDataSanitationService? DataSanitationService { get; set; }
    [Inject] private IIxlalixConfigurationService? UserConfigurationService { get; set; }

    /// <summary>
    /// Sequence numbers stay fixed per position so Blazor's diff can match frames between renders.
    /// Each group section reserves a block of twenty numbers starting at its base.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, StringTable.bhg(-874726976));
        builder.AddAttribute(1, StringTable.bhg(-874726982), StringTable.bhg(-874726994));
        builder.OpenElement(2, StringTable.bhg(-874733183));
        builder.AddContent(3, UISecurityOptionsResources.Label_DynamicGroups);
        builder.CloseElement();
        builder.AddMarkupContent(4, StringTable.bhg(-874729517));

        // BuildGroupSection uses base through base + 19. With base 5 it uses 5 to 24, so the
        // markup after it takes 25 and the next section starts at 26. The same pattern gives 46
        // and 47, with 67 after the last section. Adding a frame inside the helper would require
        // shifting every base.
        BuildGroupSection(builder, 5, StringTable.bhg(-874733190),
            UISecurityOptionsResources.Label_Users, UISecurityOptionsResources.Text_UserGroups,
            _myUserGroup, _lastMyUserGroup,
            EventCallback.Factory.Create<ChangedEventArgs>(this, OnMyUserGroupChanged),
            EventCallback.Factory.Create<FocusEventArgs>(this, new Func<FocusEventArgs, Task>(OnLoseFocusMyUserGroup)),
            EventCallback.Factory.Create<ChangeEventArgs>(this, new Func<ChangeEventArgs, Task>(OnMyUserGroupChangedAsync)),
            EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, value => _myUserGroup = value, _myUserGroup)),
            () => _myUserGroup);
        builder.AddMarkupContent(25, StringTable.bhg(-874733231));

        BuildGroupSection(builder, 26, StringTable.bhg(-874733252),
            UISecurityOptionsResources.Label_ProjectManagerGroups, UISecurityOptionsResources.Text_ProjectManagerGroups,
            _myProjectManagerGroup, _lastMyProjectManagerGroup,
            EventCallback.Factory.Create<ChangedEventArgs>(this, OnMyProjectManagerGroupChanged),
            EventCallback.Factory.Create<FocusEventArgs>(this, new Func<FocusEventArgs, Task>(OnLoseFocusMyProjectManagerGroup)),
            EventCallback.Factory.Create<ChangeEventArgs>(this, new Func<ChangeEventArgs, Task>(OnMyProjectManagerGroupChangedAsync)),
            EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, value => _myProjectManagerGroup = value, _myProjectManagerGroup)),
            () => _myProjectManagerGroup);
        builder.AddMarkupContent(46, StringTable.bhg(-874733268));

        // Passes the same container attribute value as the project manager section; the user
        // section passes a different one.
        BuildGroupSection(builder, 47, StringTable.bhg(-874733252),
            UISecurityOptionsResources.Label_AdminGroups, UISecurityOptionsResources.Text_AdminGroups,
            _myAdminGroup, _lastMyAdminGroup,
            EventCallback.Factory.Create<ChangedEventArgs>(this, OnMyAdminGroupChanged),
            EventCallback.Factory.Create<FocusEventArgs>(this, new Func<FocusEventArgs, Task>(OnLoseFocusMyAdminGroup)),
            EventCallback.Factory.Create<ChangeEventArgs>(this, new Func<ChangeEventArgs, Task>(OnMyAdminGroupChangedAsync)),
            EventCallback.Factory.Create<string>(this, RuntimeHelpers.CreateInferredEventCallback<string>(this, value => _myAdminGroup = value, _myAdminGroup)),
            () => _myAdminGroup);
        builder.AddMarkupContent(67, StringTable.bhg(-874729517));

        builder.OpenElement(68, StringTable.bhg(-874733183));
        builder.AddAttribute(69, StringTable.bhg(-874726982), StringTable.bhg(-874733277));
        builder.AddContent(70, UISecurityOptionsResources.Label_CollectionVisibility);
        builder.CloseElement();
        builder.AddMarkupContent(71, StringTable.bhg(-874729517));

        builder.OpenElement(72, StringTable.bhg(-874726976));
        builder.AddAttribute(73, StringTable.bhg(-874726982), StringTable.bhg(-874733290));
        builder.AddAttribute(74, StringTable.bhg(-874733306), StringTable.bhg(-874733318));
        builder.OpenElement(75, StringTable.bhg(-874726976));
        builder.OpenElement(76, StringTable.bhg(-874730179));
        builder.AddContent(77, UISecurityOptionsResources.Label_ShowImported);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(78, StringTable.bhg(-874728531));
        // The ChangeEventArgs callback saves the setting, while the bool callback only writes
        // _showImportedCollections back for the binding.
        fm.bpt<bool>(builder, 79, 80, UISecurityOptionsResources.Text_ShowImported,
            81, EventCallback.Factory.Create<ChangeEventArgs>(this, OnShowImportedCollectionsChanged),
            82, _showImportedCollections,
            83, EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback<bool>(this, value => _showImportedCollections = value, _showImportedCollections)),
            84, () => _showImportedCollections);
        builder.CloseElement();
        builder.AddMarkupContent(85, StringTable.bhg(-874729517));

        builder.OpenElement(86, StringTable.bhg(-874726976));
        builder.AddAttribute(87, StringTable.bhg(-874726982), StringTable.bhg(-874733290));
        builder.AddAttribute(88, StringTable.bhg(-874733306), StringTable.bhg(-874733318));
        builder.OpenElement(89, StringTable.bhg(-874726976));
        builder.OpenElement(90, StringTable.bhg(-874730179));
        builder.AddContent(91, UISecurityOptionsResources.Label_ShowOffline);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(92, StringTable.bhg(-874728531));
        // Follows the imported toggle's pattern with sequence numbers 93 to 98, bound to
        // _showOfflineCollections and its own save handler.
        fm.bpu<bool>(builder, 93, 94, UISecurityOptionsResources.Text_ShowOffline,
            95, EventCallback.Factory.Create<ChangeEventArgs>(this, OnShowOfflineCollectionsChanged),
            96, _showOfflineCollections,
            97, EventCallback.Factory.Create<bool>(this, RuntimeHelpers.CreateInferredEventCallback<bool>(this, value => _showOfflineCollections = value, _showOfflineCollections)),
            98, () => _showOfflineCollections);
        builder.CloseElement();

        // Closes the outer element opened at sequence 0. Every element opened above must already
        // be closed by this point.
        builder.CloseElement();
    }

    /// <summary>
    /// Emits one labelled group editor: a label with a description, then an SfTextBox wired to the
    /// four callbacks, then a message element when error is non-empty. It is static and reads only
    /// its arguments, so callers must pass the current value and message on every render.
    /// </summary>
    private static void BuildGroupSection(RenderTreeBuilder builder, int sequence, string containerAttribute,
        string label, string description, string value, string error,
        EventCallback<ChangedEventArgs> valueChange, EventCallback<FocusEventArgs> blur,
        EventCallback<ChangeEventArgs> input, EventCallback<string> valueChanged,
        Expression<Func<string>> valueExpression)
    {
        builder.OpenElement(sequence, StringTable.bhg(-874726976));
        builder.AddAttribute(sequence + 1, StringTable.bhg(-874726982), containerAttribute);
        builder.OpenElement(sequence + 2, StringTable.bhg(-874726976));
        builder.OpenElement(sequence + 3, StringTable.bhg(-874730179));
        builder.AddContent(sequence + 4, label);
        builder.CloseElement();
        builder.OpenElement(sequence + 5, StringTable.bhg(-874726724));
        builder.AddAttribute(sequence + 6, StringTable.bhg(-874726982), StringTable.bhg(-874733206));
        // Casting to MarkupString makes Blazor insert the resource text as HTML instead of
        // encoding it, so tags in the description render as markup.
        builder.AddContent(sequence + 7, (MarkupString)description);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(sequence + 8, StringTable.bhg(-874728531));
        builder.OpenElement(sequence + 9, StringTable.bhg(-874726976));
        builder.OpenComponent<SfTextBox>(sequence + 10);
        builder.AddComponentParameter(sequence + 11, StringTable.bhg(-874727523), valueChange);
        builder.AddComponentParameter(sequence + 12, StringTable.bhg(-874730205), blur);
        builder.AddComponentParameter(sequence + 13, StringTable.bhg(-874730224), input);
        // Together with valueChanged and valueExpression, this forms the two-way binding that
        // writes typed text back into the caller's field.
        builder.AddComponentParameter(sequence + 14, StringTable.bhg(-874726893), value);
        builder.AddComponentParameter(sequence + 15, StringTable.bhg(-874730234), valueChanged);
        builder.AddComponentParameter(sequence + 16, StringTable.bhg(-874730255), valueExpression);
        builder.CloseComponent();
        // When error is null or empty no frames are emitted. The fixed numbers sequence + 17 to +
        // 19 let the diff add or remove just this element between renders.
        if (!string.IsNullOrEmpty(error))
        {
            builder.OpenElement(sequence + 17, StringTable.bhg(-874726976));
            builder.AddAttribute(sequence + 18, StringTable.bhg(-874726982), StringTable.bhg(-874730273));
            builder.AddContent(sequence + 19, error);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Nothing is awaited, so this completes synchronously. The _last message fields are not loaded
    /// here and start empty.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if(!_isInitialized)
        {
            // Stored group strings are copied as they are, without passing through the sanitiser.
            var config = UserConfigurationService.GetConfiguration();
            _myUserGroup = config.UserGroups;
            _myAdminGroup = config.AdminGroups;
            _myProjectManagerGroup = config.ProjectManagerGroups;
            _showImportedCollections = config.ShowImportedCollections;
            _showOfflineCollections = config.ShowOfflineCollections;
            _isInitialized = true;
        }
    }

    /// <summary>
    /// This saves the sanitised form of args.Value. It does not use _myUserGroup, so what is
    /// stored depends only on this event's value.
    /// </summary>
    private void OnMyUserGroupChanged(ChangedEventArgs args)
    {
        var config = UserConfigurationService.GetConfiguration();
        // A null or empty value skips the sanitiser and is stored unchanged, so clearing the box
        // saves an empty UserGroups.
        config.UserGroups = string.IsNullOrEmpty(args.Value) ? args.Value : DataSanitationService.XSSSanitizeData(args.Value);
        // SaveConfiguration takes no argument, so the property must be set on the configuration
        // object first, as the line above does.
        UserConfigurationService.SaveConfiguration();
    }

    private async Task OnLoseFocusMyUserGroup(FocusEventArgs args)
    {
        // An empty field is skipped, so clearing the box never produces a message here.
        if (!string.IsNullOrEmpty(_myUserGroup))
        {
            string sanitizedValue = DataSanitationService.XSSSanitizeData(_myUserGroup);
            // Only text the sanitiser alters replaces the field and sets the message. If the text
            // comes back unchanged, any message left by the input check stays.
            if (sanitizedValue != _myUserGroup)
            {
                _myUserGroup = sanitizedValue;
                _lastMyUserGroup = Ixlalix.UI.Resources.Components.RulesResources.Error_InvalidInput;
                // Re-renders through InvokeAsync so the replaced text and the new message both
                // appear.
                await InvokeAsync(StateHasChanged);
            }
        }
    }

    private async Task OnMyUserGroupChangedAsync(ChangeEventArgs args)
    {
        // A null value becomes an empty string before being sent to the JavaScript check.
        var value = args.Value?.ToString() ?? string.Empty;
        // Clearing first means an older message, including one set on blur, disappears once the
        // current text passes. The check below sets the message again if the text fails.
        _lastMyUserGroup = string.Empty;
        // If this interop call throws, the exception leaves the method, so the message stays
        // cleared and no re-render is requested here.
        if (!await JS.InvokeAsync<bool>("isValidString", value))
        {
            _lastMyUserGroup = Ixlalix.UI.Resources.Components.RulesResources.CheckInput_ErrorInputString;
        }
        // Needed so the cleared or newly set message shows under the box after the awaited check.
        StateHasChanged();
    }

    /// <summary>
    /// This saves the sanitised form of args.Value, separately from the _myAdminGroup field.
    /// </summary>
    private void OnMyAdminGroupChanged(ChangedEventArgs args)
    {
        var config = UserConfigurationService.GetConfiguration();
        // Uses the same rule as the user group handler: a null or empty value is saved unchanged,
        // and the configuration is saved after the property is set.
        config.AdminGroups = string.IsNullOrEmpty(args.Value) ? args.Value : DataSanitationService.XSSSanitizeData(args.Value);
        UserConfigurationService.SaveConfiguration();
    }

    private async Task OnLoseFocusMyAdminGroup(FocusEventArgs args)
    {
        // Mirrors the user group blur handler: empty text is skipped, and only a change made by
        // the sanitiser replaces the field and sets Error_InvalidInput.
        if (!string.IsNullOrEmpty(_myAdminGroup))
        {
            string sanitizedValue = DataSanitationService.XSSSanitizeData(_myAdminGroup);
            if (sanitizedValue != _myAdminGroup)
            {
                _myAdminGroup = sanitizedValue;
                _lastMyAdminGroup = Ixlalix.UI.Resources.Components.RulesResources.Error_InvalidInput;
                await InvokeAsync(StateHasChanged);
            }
        }
    }

    private async Task OnMyAdminGroupChangedAsync(ChangeEventArgs args)
    {
        var value = args.Value?.ToString() ?? string.Empty;
        // Cleared before the check so a message from earlier admin group text goes away once the
        // text passes.
        _lastMyAdminGroup = string.Empty;
        if (!await JS.InvokeAsync<bool>("isValidString", value))
        {
            _lastMyAdminGroup = Ixlalix.UI.Resources.Components.RulesResources.CheckInput_ErrorInputString;
        }
        StateHasChanged();
    }

    /// <summary>
    /// This saves the sanitised form of args.Value, separately from the _myProjectManagerGroup
    /// field.
    /// </summary>
    private void OnMyProjectManagerGroupChanged(ChangedEventArgs args)
    {
        var config = UserConfigurationService.GetConfiguration();
        // Empty values skip the sanitiser here as well, and the property is set before
        // SaveConfiguration is called.
        config.ProjectManagerGroups = string.IsNullOrEmpty(args.Value) ? args.Value : DataSanitationService.XSSSanitizeData(args.Value);
        UserConfigurationService.SaveConfiguration();
    }

    private async Task OnLoseFocusMyProjectManagerGroup(FocusEventArgs args)
    {
        // Empty project manager text is skipped; otherwise a sanitised value that differs replaces
        // the field and raises the message.
        if (!string.IsNullOrEmpty(_myProjectManagerGroup))
        {
            string sanitizedValue = DataSanitationService.XSSSanitizeData(_myProjectManagerGroup);
            if (sanitizedValue != _myProjectManagerGroup)
            {
                _myProjectManagerGroup = sanitizedValue;
                _lastMyProjectManagerGroup = Ixlalix.UI.Resources.Components.RulesResources.Error_InvalidInput;
                await InvokeAsync(StateHasChanged);
            }
        }
    }

    private async Task OnMyProjectManagerGroupChangedAsync(ChangeEventArgs args)
    {
        var value = args.Value?.ToString() ?? string.Empty;
        // Reset first so only the current text's result is shown, then set again if isValidString
        // returns false.
        _lastMyProjectManagerGroup = string.Empty;
        if (!await JS.InvokeAsync<bool>("isValidString", value))
        {
            _lastMyProjectManagerGroup = Ixlalix.UI.Resources.Components.RulesResources.CheckInput_ErrorInputString;
        }
        StateHasChanged();
    }

    private void OnShowImportedCollectionsChanged(ChangeEventArgs args)
    {
        var config = UserConfigurationService.GetConfiguration();
        // args.Value must hold a boxed bool. A null or other type makes the cast throw before
        // anything is saved.
        config.ShowImportedCollections = (bool)args.Value;
        UserConfigurationService.SaveConfiguration();
    }

    private void OnShowOfflineCollectionsChanged(ChangeEventArgs args)
    {
        var config = UserConfigurationService.GetConfiguration();
        // As with the imported toggle, the cast requires a boxed bool, and the configuration is
        // saved only after the property is set.
        config.ShowOfflineCollections = (bool)args.Value;
        UserConfigurationService.SaveConfiguration();
    }

}

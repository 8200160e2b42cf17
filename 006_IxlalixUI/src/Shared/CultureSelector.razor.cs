/*
 * Lets the user pick a UI culture from a fixed list with a "default" entry. OnInitialized marks
 * the entry matching the running culture. OnCultureSelected records the choice, then does a full
 * page load of Culture/SetCulture with the culture and current path and query.
 */
using Microsoft.AspNetCore.Components;
using System.Globalization;

namespace Ixlalix.UI.Shared;

public partial class CultureSelector
{
    private class CustomCultureInfo
    {
        public const string DefaultName = "default";
        public CustomCultureInfo(CultureInfo cultureInfo)
        {
            CultureInfo = cultureInfo;
            Name = cultureInfo.Name;
            DisplayName = cultureInfo.DisplayName;
        }

        public CustomCultureInfo() : this(DefaultName){}
        public CustomCultureInfo(string name)
        {
            Name = name;
            // The default entry has no CultureInfo, so its CultureInfo stays null; other names use
            // new CultureInfo, which throws for unknown names.
            DisplayName = IsDefault ? "Default" : new CultureInfo(name).DisplayName;
            if (!IsDefault)
            {
                CultureInfo = new CultureInfo(name);
            }
        }

        public string Name { get; set; }
        public bool IsDefault => Name == DefaultName;
        public string DisplayName { get; set; }
        public CultureInfo CultureInfo { get; set; }
    }

    private CustomCultureInfo currentCulture;
    List<CustomCultureInfo> cultures = new List<CustomCultureInfo>
    {
        new CustomCultureInfo(),
        new CustomCultureInfo("en"),
        new CustomCultureInfo("fr"),
        new CustomCultureInfo("da"),
    };

    protected override void OnInitialized()
    {
        // Names must match exactly, so a current culture of en-US does not match en and falls back
        // to default.
        if (cultures.Any(x => x.Name == CultureInfo.CurrentCulture.Name))
        {
            currentCulture = new CustomCultureInfo(CultureInfo.CurrentCulture);
        }
        else
        {
            currentCulture = new CustomCultureInfo();
        }
    }
    void OnCultureSelected(string culture)
    {
        if (culture == null)
        {
            culture = "default";
        }

        currentCulture = new CustomCultureInfo(culture);
        // Path and query are escaped as one value, so their separators stay inside redirectUri.
        var uri = new Uri(NavigationManager.Uri)
        .GetComponents(UriComponents.PathAndQuery, UriFormat.Unescaped);
        var cultureEscaped = Uri.EscapeDataString(culture);
        var uriEscaped = Uri.EscapeDataString(uri);
        NavigationManager.NavigateTo($"Culture/SetCulture?culture={cultureEscaped}&redirectUri={uriEscaped}", forceLoad: true);
    }

    [Inject]
    NavigationManager NavigationManager { get; set; }

}

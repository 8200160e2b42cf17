/*
 * Supplies Syncfusion Blazor components with localized strings, looking each key up in the
 * SfResources resource set.
 */
using System.Resources;
using Ixlalix.UI.Resources;
using Syncfusion.Blazor;

namespace Ixlalix.UI.Service;

public class SyncfusionLocalizer : ISyncfusionStringLocalizer
{
    public string GetText(string key)
    {
        // A key missing from the resources returns null.
        return ResourceManager.GetString(key);
    }

    public ResourceManager ResourceManager
    {
        get { return SfResources.ResourceManager; }
    }
}

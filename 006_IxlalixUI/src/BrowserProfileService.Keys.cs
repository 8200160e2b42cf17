using System.Threading.Tasks;

// BrowserProfileService's clean-up of browser storage keys that older versions wrote; this version
// knows of none besides the preferences key it reads, so nothing is removed.
internal sealed partial class BrowserProfileService
{
    private Task ClearObsoleteKeys() => Task.CompletedTask;
}

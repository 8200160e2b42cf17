/*
 * Derives feature switches and app-analysis limits from one license object, either passed in or
 * loaded from LicenseRepository. The Enterprise tier unlocks the host, HTTPS and UI security
 * switches; any valid license unlocks personal sheets and lifts the 100 sheet object limit.
 */
using Ixlalix.License.Shared.Model.License;
using Ixlalix.License.Persistence;

namespace Ixlalix.Shared.Service;

public class FeatureGovernor
{
    private IxlalixLicense _license;
    public bool IsLicensed => _license.IsLicensed;
    public bool ShowPOCMessage => _license.IsPOCLicense;
    private bool IsEnterprise => _license.LicenseTier == LicenseTier.Enterprise;

    // Features
    public bool PersonalSheets => IsLicensed;
    public int SheetObjectLimit => IsLicensed ? -1 : 100;
    
    // Security Features
    public string AllowedHosts => IsEnterprise ? "*" : "localhost";
    public bool AllowAnyHost => IsEnterprise;
    public bool AllowHttps => IsEnterprise;

    public bool UiSecurityAllowed => IsEnterprise;

    public FeatureGovernor()
    {
        _license = LicenseRepository.LoadLicense();
    }

    public FeatureGovernor(IxlalixLicense license)
    {
        _license = license;
    }

    /// <summary>
    /// Records a new app and saves the license while AppLimit has room: with limit 3 and apps
    /// {a,b}, "c" is added and saved, then "d" is refused while "a" still passes. AppLimit -1
    /// allows everything, even unlicensed.
    /// </summary>
    public bool AllowAnalysis(string appId)
    {
        if (_license.AppLimit == -1) return true; // Unlimited

        if (!_license.IsLicensed) return false;

        if (_license.AnalyzedApps.Contains(appId))
            return true;

        if (_license.AnalyzedApps.Count < _license.AppLimit)
        {
            _license.AnalyzedApps.Add(appId);
            LicenseRepository.SaveLicense(_license);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Read-only check that never adds the app or saves the license.
    /// </summary>
    public bool CanAnalyzeApp(string appId)
    {
        if (_license.AppLimit == -1) return true;
        return (_license.IsLicensed && _license.AnalyzedApps.Contains(appId)) || 
               (_license.AnalyzedApps.Count < _license.AppLimit);
    }
}

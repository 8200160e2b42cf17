using System;

// The lookups of the hidden-string holder (StringTable, Magic003.cs). The obfuscator's encrypted
// table is not part of the source, so each lookup returns its key as text; nothing is decoded.
internal static partial class StringTable
{
    internal static string bhg(int id) => id.ToString();

    internal static string Get(int id) => id.ToString();

    internal static string LicenseServer_ValidateLicenseEndpoint => nameof(LicenseServer_ValidateLicenseEndpoint);
    internal static string LicenseServer_MachineEndpoint => nameof(LicenseServer_MachineEndpoint);
    internal static string LicenseServer_LicenseKeyIsNotValid => nameof(LicenseServer_LicenseKeyIsNotValid);
    internal static string LicenseServer_LicenseKeyIsNotValidForMachine => nameof(LicenseServer_LicenseKeyIsNotValidForMachine);
    internal static string License_MachineIdFingerPrintPrefix => nameof(License_MachineIdFingerPrintPrefix);
    internal static string Product_LicenseServerBaseUrl => nameof(Product_LicenseServerBaseUrl);
    internal static string Product_IxlalixConfigurationServiceIsNull => nameof(Product_IxlalixConfigurationServiceIsNull);
    internal static string Product_ProxyCredentialProviderIsNull => nameof(Product_ProxyCredentialProviderIsNull);
}

[Flags]
internal enum StringTableFlags
{
    Initialized = 1
}

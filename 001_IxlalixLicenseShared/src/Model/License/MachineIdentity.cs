/*
 * Captures the host name, domain, OS description and three fingerprints when constructed. All of
 * these stay fixed afterwards; only the version remains settable.
 */
using Ixlalix.License.Shared.Helpers;

namespace Ixlalix.License.Shared.Model.License;

public class MachineIdentity
{
    public MachineIdentity( string ixlalixVersion )
        : this()
    {
        // The chained parameterless constructor runs first, so the fingerprints exist before the
        // version is set.
        IxlalixVersion = ixlalixVersion;
    }

    public string IxlalixVersion { get; set; } = "";

    public const string MachineIdPrefix = "v1:machineId:";

    public MachineIdentity()
    {
        var ipProperties = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();

        FingerPrint = $"v1:{ipProperties.HostName}.{ipProperties.DomainName}";
        // Host H in domain D gives v1:H.D and v1:*.D; with no domain these become v1:H. and
        // v1:*.H.
        EnterpriseFingerPrint = $"v1:*.{( !string.IsNullOrEmpty( ipProperties.DomainName ) ? ipProperties.DomainName : ipProperties.HostName )}";
        Platform = Environment.OSVersion.ToString();
        Name = ipProperties.HostName;
        DomainName = ipProperties.DomainName;
        // Always produced: if the SID lookup fails, the empty string is hashed, giving the same id
        // on every such machine.
        MachineId = $"{MachineIdPrefix}{MachineHelper.GetHash( MachineHelper.GetComputerSid(), "qsdahash" )}/";
    }

    public string FingerPrint
    {
        get; init;
    }

    public string EnterpriseFingerPrint
    {
        get; init;
    }

    public string MachineId
    {
        get; init;
    }

    public string Platform
    {
        get; init;
    }

    public string Name
    {
        get; init;
    }

    public string DomainName
    {
        get; init;
    }
}

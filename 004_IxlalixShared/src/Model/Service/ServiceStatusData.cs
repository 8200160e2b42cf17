/*
 * Describes a running service process: its name, working set, product version, machine, host and
 * account. The string constructor fills these from the live process and the environment, while the
 * parameterless one leaves all of them unset. ToString joins them into one line.
 */
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Product;
using System.Diagnostics;
using System.Net;
using System.Security.Principal;

namespace Ixlalix.Shared.Model.Service;

public class ServiceStatusData
{
    public string? ServiceName { get; init; }
    public long WorkingSetSize { get; init; }
    public string? Version { get; init; }
    public bool IsAlive { get; init; }
    public string? MachineName { get; init; }
    public string? HostName { get; init; }
    public string? UserName { get; init; }

    public ServiceStatusData()
    { }

    /// <summary>
    /// The argument is ignored; it only selects this capturing constructor over the empty one.
    /// </summary>
    public ServiceStatusData(string _)
    {
        var process = Process.GetCurrentProcess();
        ServiceName = process.ProcessName;
        WorkingSetSize = process.WorkingSet64;
        // The process handle is disposed once its name and working set have been read.
        process.Dispose();
        Version = ProductInfo.Version;
        IsAlive = true;
        MachineName = Environment.MachineName;
        HostName = Dns.GetHostName();
        // Falls back to a placeholder when no user name is available; Windows identities exist only on Windows.
        UserName = (OperatingSystem.IsWindows() ? WindowsIdentity.GetCurrent()?.Name : Environment.UserName) ?? "????";
    }

    /// <summary>
    /// The working set is formatted by ToMBString; the other values appear as stored, and a null
    /// value shows as empty.
    /// </summary>
    public override string ToString()
        => $"ServiceName={ServiceName}; WorkingSetSize={WorkingSetSize.ToMBString()}; IXLALIX Version={Version}; MachineName={MachineName}; HostName={HostName}; UserName={UserName}";
}

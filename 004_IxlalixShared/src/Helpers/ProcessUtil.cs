/*
 * Classifies how the Ixlalix API and UI run. Off Windows the result is always Process. On Windows
 * it is Service when both are installed, non-disabled services, Process when neither is, and Mixed
 * when exactly one is.
 */
using Ixlalix.Shared.Enums;
using System.Runtime.Versioning;
using System.ServiceProcess;

namespace Ixlalix.Shared.Helpers;
public static class ProcessUtil {

    private const string uiServiceName = "Ixlalix.UI";
    private const string apiServiceName = "Ixlalix.Api";

    public static ExecutionMode GetExecutionMode() {
        if (!OperatingSystem.IsWindows()) {
            return ExecutionMode.Process;
        }

        if (IsService(apiServiceName) && IsService(uiServiceName)) {
            return ExecutionMode.Service;
        }
        if (!IsService(apiServiceName) && !IsService(uiServiceName)) {
            return ExecutionMode.Process;
        }
        return ExecutionMode.Mixed;
    }

    [SupportedOSPlatform("Windows")]
    private static bool IsService(string serviceName) {
        // Enumerates all installed services on each call; a missing service counts as not a
        // service.
        var service = ServiceController.GetServices().FirstOrDefault(x => x.ServiceName == serviceName);
        if (service == null)
            return false;
        return service.StartType != ServiceStartMode.Disabled;
    }
}

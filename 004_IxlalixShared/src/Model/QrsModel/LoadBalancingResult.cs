/*
 * Carries a load balancing answer: an app id, the engines the app may run on, and an int result
 * code. The private constants name 0 as success and 1 to 4 as failure cases.
 */
namespace Ixlalix.Shared.Model.QrsModel;

public class LoadBalancingResult
{
    private const int LoadBalancingResultCodeOk = 0;
    private const int LoadBalancingResultCodeAppNotFound = 1;
    private const int LoadBalancingResultCodeProxyNotFound = 2;
    private const int LoadBalancingResultCodeProxyPrefixNotFound = 3;
    private const int LoadBalancingResultCodeAppNotEnabled = 4;

    public string? AppID { get; set; }
    public string[]? ValidEngines { get; set; }

    public int LoadBalancingResultCode { get; set; }
}

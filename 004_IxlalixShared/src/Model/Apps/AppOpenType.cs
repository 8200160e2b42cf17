/*
 * Ways an app can be opened, valued 0 to 2, with Cold as the default.
 */
namespace Ixlalix.Shared.Model.Apps;

public enum AppOpenType
{
    Cold,
    Warm,
    Fast
}

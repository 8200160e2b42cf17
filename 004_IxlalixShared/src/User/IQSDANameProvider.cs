/*
 * Provides a name string through one method, GetIXLALIXName.
 */
namespace Ixlalix.Shared.User;

public interface IQSDANameProvider
{
    string GetIXLALIXName();
}

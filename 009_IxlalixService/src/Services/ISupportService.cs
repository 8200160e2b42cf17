/*
 * Builds a support package and returns it as a CommandResponse.
 */
using Ixlalix.Service.Services.Communication;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.Services;

public interface ISupportService
{
    CommandResponse GetSupportPackage();
}

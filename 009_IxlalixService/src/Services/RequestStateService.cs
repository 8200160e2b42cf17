/*
 * Holds one RequestState object per service instance and exposes it, along with a shortcut to its
 * Ixlalix user name.
 */
using Ixlalix.Service.Data;

namespace Ixlalix.Service.Services;

public class RequestStateService : IRequestStateService
{
    private readonly RequestState _requestState = new();

    public RequestState RequestState => _requestState;

    public string GetIXLALIXName() => RequestState.IxlalixUserName;
}

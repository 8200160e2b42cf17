/*
 * Supplies the user name held in the current request state, read again on each call; the result
 * may be null.
 */
using Ixlalix.Shared.User;

namespace Ixlalix.Service.Services
{
	public class IXLALIXNameService : IQSDANameProvider
	{
		private readonly IRequestStateService _requestStateService;

		public IXLALIXNameService(IRequestStateService requestStateService)
		{
			_requestStateService = requestStateService;
		}

		public string? GetIXLALIXName() => _requestStateService.RequestState.IxlalixUserName;
	}
}

/*
 * Resolves user properties from a temp file and connection, installs and checks a login extension
 * on a server connection, and exchanges user properties for a ticket string and back.
 */
using Microsoft.AspNetCore.Http;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Model.User;

namespace Ixlalix.UI.Service
{
    public interface IQlikAuthService
    {
        /// <summary>
        /// userid defaults to an empty string, so callers may pass only the temp file and
        /// connection ids.
        /// </summary>
        Task<BaseResponse<QlikUserProperties>> GetUserForTempFile(string tempFileId, string connectionId, string userid = "");

        Task<BaseResponse<string>> InstallLoginExtension(ServerConnectionConfiguration config);

        Task<BaseResponse<string>> ValidateLoginExtension(ServerConnectionConfiguration config);

        /// <summary>
        /// PushTicket hands out a string that PopTicket later turns back into the same kind of user
        /// properties.
        /// </summary>
        string PushTicket(QlikUserProperties value);

        QlikUserProperties PopTicket(string ticket);
    }
}

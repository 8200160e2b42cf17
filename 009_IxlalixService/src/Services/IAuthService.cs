/*
 * Resolves the Qlik user tied to a temporary file id on a connection, and installs or validates
 * the Qlik login extension, reporting success with a message.
 */
using System.Threading.Tasks;
using Ixlalix.Service.ViewModels;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Model.User;

namespace Ixlalix.Service.Services;

public interface IAuthService
{
    Task<QlikUserProperties?> GetUserForTempFile(string tempFileId, string connectionId, string userid = "");

    Task<(bool success, string message)> InstallQlikLoginExtension(ServerConnectionConfiguration config);
    Task<(bool success, string message)> ValidateQlikLoginExtension(ServerConnectionConfiguration config);
}

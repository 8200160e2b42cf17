/*
 * Holds per-request user state: the client address, request headers, the user, connection settings
 * and flag UI lists. ConnectionUserName derives a user name from the connection type. For HEADER
 * connections it reads the Qlik user name that SetQlikHeaderUsername fills from a request header,
 * so that method must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Shared.Model.User;

[Serializable]
public class ApplicationState
{
    public string IpAddress { get; set; }

    public List<KeyValuePair<string, string>> RequestHeaders { get; set; }

    public IxlalixUser User { get; set; }

    public ServerConnectionConfiguration ServerConnectionConfiguration { get; set; }

    private string fullUsername
    {
        get
        {
            if (!string.IsNullOrEmpty(ServerConnectionConfiguration.UserDirectory))
                return ServerConnectionConfiguration.UserDirectory + "\\" + ServerConnectionConfiguration.UserId;
            else
                return ServerConnectionConfiguration.UserId;
        }
    }

    /// <summary>
    /// A null configuration matches no case and yields an empty string.
    /// </summary>
    public string ConnectionUserName => ServerConnectionConfiguration?.ConnectionType switch
    {
        ServerConnectionType.CERTIFICATE => fullUsername,
        ServerConnectionType.DESKTOP => "DESKTOP",
        ServerConnectionType.NTLM => fullUsername,
        ServerConnectionType.QCS => User.QlikUser.UserName,
        ServerConnectionType.WINDOWS => "WINDOWS",
        ServerConnectionType.QLIKLOGIN => User.QlikUser.UserName,
        ServerConnectionType.HEADER => User.QlikUser.UserName ?? "",
        _ => "",
    };

    public string AuthorizationFailure { get;set; }

    public void SetQlikHeaderUsername(ServerConnectionConfiguration config)
    {
        if (config.ConnectionType == ServerConnectionType.HEADER)
        {
            // Header names are matched case-insensitively and the first match wins. If nothing
            // matches, UserName is left null, which ConnectionUserName turns into an empty string.
            User.QlikUser.UserName = RequestHeaders.Where(x => x.Key.Equals(config.QlikHeaderName, StringComparison.OrdinalIgnoreCase)).Select(x => x.Value).FirstOrDefault();
        }
    }

    public List<FlagCategoryState> FlagCategoryList { get; set; } = [];

    public List<FlagTypeState> FlagTypeList { get; set; } = [];

    public List<string> SelectedFlagTypes { get; set; } = [];
}

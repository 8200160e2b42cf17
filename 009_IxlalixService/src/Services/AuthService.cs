/*
 * Finds which Qlik user created a temporary file, and installs or checks the IXLALIX_LOGIN content
 * library with its embedded extension package. GetUserForTempFile picks a path from the connection
 * configuration. On cloud connections it reads the temp content's creator and fetches that user
 * over HTTP. Otherwise it creates a throwaway QRS content item named after the file, reads its
 * creator id, deletes the item, and resolves roles and custom properties through GetUserFromQrs.
 * InstallQlikLoginExtension runs CreateContentLibrary and then UploadExtension, stops at the first
 * failure, and reports a success flag and message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Qlik.Sense.RestClient;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Model.QlikSaasModel;
using Ixlalix.Shared.Model.QrsModel;
using Ixlalix.Shared.Model.User;
using Ixlalix.Shared.Service;

namespace Ixlalix.Service.Services;

public class AuthService(ILogger<AuthService> logger, IConnectionService connectionService) : IAuthService
{
    /// <summary>
    /// A null logger or connection service fails construction with an ArgumentException carrying
    /// the parameter name.
    /// </summary>
    private readonly ILogger<AuthService> _logger = logger ?? throw new ArgumentException(nameof(logger));

    private readonly IConnectionService _connectionService =
        connectionService ?? throw new ArgumentException(nameof(connectionService));

    /// <summary>
    /// An unknown connection id throws before any request is made. The userid argument only reaches
    /// the cloud management client, and the QRS path ignores it.
    /// </summary>
    public async Task<QlikUserProperties> GetUserForTempFile(string tempFileId, string connectionId, string userid = "")
    {
        var connectionConfiguration = _connectionService.GetConnectionConfiguration(connectionId);

        if (connectionConfiguration == null)
        {
            throw new ArgumentException("Connection not found");
        }

        // In the cloud branch, a failed temp-content lookup throws with the response message. Any
        // failure while fetching the creator is caught by the inner handler, logged and returned
        // as null, and that includes the ArgumentException thrown below.
        if (connectionConfiguration.IsQcs)
        {
            var httpService = new SharedHttpService(_connectionService.GetManagementQcsClient(connectionId, userid));

            var result = await httpService.GetResponse<TempFileModel>($"temp-contents/{Uri.EscapeDataString(tempFileId)}");

            if (result.IsSuccessful)
            {
                try
                {
                    var user = await httpService.GetResponse<QlikSaasUser>($"users/{result.Data.CreatorID}");

                    if (user.IsSuccessful)
                    {
                        return new QlikUserProperties
                        {
                            UserId = user.Data.Email,
                            UserIdId = user.Data.Id,
                            Roles = user.Data.Roles,
                            Groups = user.Data.Groups
                        };
                    }

                    throw new ArgumentException(user.Message);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "QlikAuthService - GetUserForTempFile");
                    return null;
                }
            }

            throw new ArgumentException(result.Message);
        }


        var qrsClient = _connectionService.GetManagementQrsClient(connectionId);


        // The request body serializes to
        // {"items":[{"type":"Content","version":1,"objectID":"Content"}]}.
        string[] ids =
        {
            "Content"
        };

        var body = System.Text.Json.JsonSerializer.Serialize(new
        {
            items = ids.Select(x => new { type = x, version = 1, objectID = x })
        });
        // For example, tempFileId "abc" gives the content name user_abc.json. The name is escaped
        // in the query string and reused for the delete path.
        var contentFileName = "user_" + tempFileId + ".json";
        var res = await qrsClient.PostHttpAsync("qrs/content?keepdata=true&name=" + Uri.EscapeDataString(contentFileName), body);

        if (res.IsSuccessStatusCode)
        {
            try
            {
                var localResponse = await res.Content.ReadAsStringAsync();
                var jsonLocalResponse = localResponse;
                var jobject = JsonConvert.DeserializeObject<JObject>(jsonLocalResponse);
                // createdByUser.id is taken as the user's identity, and GetUserFromQrs later
                // splits it on a backslash.
                var userId = (string)jobject.SelectToken("createdByUser.id");
                var delPath = "qrs/content/name/" + Uri.EscapeDataString(contentFileName);
                // The temporary content is deleted before the user lookup. GetUserFromQrs logs its
                // own query errors and still returns a user, so after this point only a missing
                // QRS client throws.
                await qrsClient.DeleteAsync(delPath);

                var user = await GetUserFromQrs(userId, connectionId);
                return user;
            }
            catch (Exception e)
            {
                // Any failure while reading, parsing or deleting is logged and rethrown as an
                // ArgumentException with the same message, unlike the cloud path, which returns
                // null.
                _logger.LogError(e, e.Message);
                throw new ArgumentException(e.Message);
            }
        }
        else
        {
            throw new ArgumentException(res.ReasonPhrase);
        }
    }


    private async Task<QlikUserProperties> GetUserFromQrs(string userId, string connectionId)
    {
        var qrsClient = _connectionService.GetManagementQrsClient(connectionId);

        if (qrsClient == null)
        {
            throw new ArgumentException("Connection not found");
        }

        var user = new QlikUserProperties { UserId = userId };

        var userName = userId.Split('\\');


        try
        {
            var users =
                await qrsClient.GetAsync<IEnumerable<QrsUserFull>>(
                    $"qrs/user/full?filter=userDirectory eq '{userName[0]}' and name eq '{userName[1]}'");

            if (users.Any())
            {
                user.CustomProperties = users.First().CustomProperties.Select(x => new QlikCustomProperty
                {
                    PropertyName = x.Definition.Name,
                    PropertyValue = x.Value
                }).ToList();
                user.Roles = users.First().Roles;
            }

            return user;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, ex.Message);
            return user;
        }
    }

    /// <summary>
    /// Creates the IXLALIX_LOGIN content library on the server and uploads the extension into it.
    /// </summary>
    public Task<(bool success, string message)> InstallQlikLoginExtension(ServerConnectionConfiguration config)
    {
        // The synchronous QRS work is wrapped in a completed task. The upload runs only when
        // library creation succeeded; otherwise creation's failure tuple is returned unchanged.
        var qrsClient = _connectionService.GetManagementQrsClient(config);
        var result = CreateContentLibrary(qrsClient);
        return Task.FromResult(result.Item1 ? UploadExtension(qrsClient) : result);
    }

    /// <summary>
    /// Succeeds when the server lists the IXLALIX_LOGIN content library.
    /// </summary>
    public Task<(bool success, string message)> ValidateQlikLoginExtension(ServerConnectionConfiguration config)
    {
        try
        {
            // Libraries are matched by an exact, case-sensitive name. A request failure becomes a
            // false result carrying the exception message.
            var libraries = _connectionService.GetManagementQrsClient(config)
                .Get<List<IdModel>>("qrs/content/full?filter=contentType.pathnames so 'contentlibrary'");
            return Task.FromResult(libraries.Any(x => x.Name == "IXLALIX_LOGIN")
                ? (true, string.Empty)
                : (false, "IXLALIX_LOGIN is not installed"));
        }
        catch (Exception e)
        {
            return Task.FromResult((false, "Failed to read tenant content: " + e.Message));
        }
    }

    /// <summary>
    /// Each stage returns its own failure message instead of throwing. The id from the first post
    /// becomes OwnerId of the new library, so that post must succeed before any existing library is
    /// deleted.
    /// </summary>
    private (bool, string) CreateContentLibrary(IRestClient qrsClient)
    {
        IdModel contentResult;
        string contentPath;

        try
        {
            contentResult = qrsClient.Post<IdModel>("qrs/content/name/STARTER",
                JsonConvert.SerializeObject(new { type = "ContentLibrary" }));
        }
        catch (Exception e)
        {
            return (false, "Failed to create tenant content: " + e.Message);
        }

        try
        {
            contentPath = "contentlibrary";

            // Deletes every existing library whose content type path contains "contentlibrary"
            // before creating IXLALIX_LOGIN, so a new library never collides with an older one.
            var libraries = qrsClient.Get<List<IdModel>>("qrs/content/full?filter=contentType.pathnames so '" +
                                                         contentPath + "'");
            foreach (var item in libraries)
            {
                if (item.HasId)
                {
                    _logger.LogDebug("Removing existing library with name {0}", item.Id);
                    qrsClient.Delete("qrs/content/" + item.Id);
                }
            }

            var contentLibrary = new
            {
                ContentPath = contentPath, OwnerId = contentResult.Id, Name = "IXLALIX_LOGIN",
                ContentType = "ContentLibrary", NthDownload = 15, ContentUri = "ContentLibrary$IXLALIX_LOGIN",
                Description = "Content Library for IXLALIX_LOGIN"
            };

            _logger.LogDebug("Creating new content library for IXLALIX_LOGIN");
            // Only an exception from this post marks failure here; its result is only logged.
            var libResult = qrsClient.Post("qrs/contentlibrary", JsonConvert.SerializeObject(contentLibrary));
            _logger.LogDebug("Result {0}", libResult);
        }
        catch (Exception e)
        {
            return (false, "Failed to create tenant contentlibrary: " + e.Message);
        }

        return (true, string.Empty);
    }

    private (bool, string) UploadExtension(IRestClient qrsClient)
    {
        try
        {
            // Posts the embedded IXLALIX_LOGIN.zip package to the IXLALIX_LOGIN content name; any
            // failure is returned as a message rather than thrown.
            qrsClient.Post("qrs/content/name/IXLALIX_LOGIN", GetExtensionBytes());
            return (true, string.Empty);
        }
        catch (Exception e)
        {
            return (false, "Failed to create fetch IXLALIX_LOGIN.zip:" + e.Message);
        }
    }

    /// <summary>
    /// The whole embedded package is read into memory, with the memory stream pre-sized from the
    /// resource stream's length.
    /// </summary>
    private byte[] GetExtensionBytes()
    {
        var assembly = Assembly.GetExecutingAssembly();
        var resources = assembly.GetManifestResourceNames();
        // Single throws if no resource name, or more than one, ends with IXLALIX_LOGIN.zip.
        var resourceName = resources.Single(str => str.EndsWith("IXLALIX_LOGIN.zip"));

        using (var stream = assembly.GetManifestResourceStream(resourceName))
        using (var memoryStream = new MemoryStream((int)stream.Length))
        {
            stream.CopyTo(memoryStream);
            byte[] zipBytes = memoryStream.ToArray();
            return zipBytes;
        }
    }


    /// <summary>
    /// HasId is false for a null or empty Id, so such entries are skipped when old libraries are
    /// deleted. Name is what ValidateQlikLoginExtension matches.
    /// </summary>
    public class IdModel
    {
        public string Id { get; set; }
        public bool HasId => !string.IsNullOrEmpty(Id);

        public string Name { get; set; }
    }

    /// <summary>
    /// Only CreatorID is read, and it is used to build the users/ request.
    /// </summary>
    public class TempFileModel
    {
        public string ID { get; set; }

        public string CreatorID { get; set; }
    }
}

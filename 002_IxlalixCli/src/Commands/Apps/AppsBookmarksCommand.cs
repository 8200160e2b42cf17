/*
 * Lists the bookmarks of one app and prints them. It builds an API client from the shared settings
 * and resolves which connection to use. It then fetches bookmarks for the app over that connection
 * and prints the nested data.bookmarks element as raw JSON or as a table.
 */
using System.ComponentModel;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Apps;

public class AppsBookmarksCommand : AsyncCommand<AppsBookmarksCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<appId>")]
        [Description("The Qlik app ID.")]
        public string AppId { get; set; } = "";

        [CommandOption("--connection|-c")]
        [Description("Connection ID or name. Uses first configured connection if omitted.")]
        public string ConnectionId { get; set; } = "";

        [CommandOption("--json")]
        [Description("Output as JSON instead of a table.")]
        public bool Json { get; set; }
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();

        var resolvedConnectionId = await api.ResolveConnectionIdAsync(settings.ConnectionId, cancellationToken);
        // A null connection ID ends the command with exit code 1 before any bookmark request is
        // made. No error text is printed at this point.
        if (resolvedConnectionId == null) return 1;
        var data = await api.GetBookmarksAsync(settings.AppId, resolvedConnectionId, cancellationToken);
        var bookmarks = data.GetProperty("data").GetProperty("bookmarks");

        if (settings.Json)
        {
            OutputWriter.RenderJson(bookmarks);
            return 0;
        }

        OutputWriter.RenderTable(bookmarks);
        return 0;
    }
}

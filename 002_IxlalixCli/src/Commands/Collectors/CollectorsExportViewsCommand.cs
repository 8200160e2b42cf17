/*
 * Fetches an export of a collection's views and saves it to a file, using the same pattern as the
 * collection export. The API call yields the data plus a server file name, and a given --output
 * path replaces that name. Exits 0 once the write returns.
 */
using System.ComponentModel;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Collectors;

public class CollectorsExportViewsCommand : AsyncCommand<CollectorsExportViewsCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<collectorId>")]
        [Description("The collection ID.")]
        public string CollectorId { get; set; } = "";

        [CommandOption("--output|-o")]
        [Description("Destination path for the exported zip file. Defaults to filename from server.")]
        public string? Output { get; set; }
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        var (data, fileName) = await api.ExportViewsAsync(settings.CollectorId, cancellationToken);

        var outputPath = settings.Output ?? fileName;
        OutputWriter.WriteToFile(outputPath, data);
        return 0;
    }
}

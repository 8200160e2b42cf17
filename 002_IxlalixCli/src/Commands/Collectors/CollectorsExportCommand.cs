/*
 * Downloads a collection as an export archive and writes it to disk. The API call returns both the
 * bytes and a server-suggested file name. --output replaces that name when given, and
 * OutputWriter.WriteToFile does the writing. The command exits 0 once the write returns.
 */
using System.ComponentModel;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Collectors;

public class CollectorsExportCommand : AsyncCommand<CollectorsExportCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<collectorId>")]
        [Description("The collection ID to export.")]
        public string CollectorId { get; set; } = "";

        [CommandOption("--output|-o")]
        [Description("Destination path for the exported zip file. Defaults to filename from server.")]
        public string? Output { get; set; }
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        var (data, fileName) = await api.ExportCollectorAsync(settings.CollectorId, cancellationToken);

        var outputPath = settings.Output ?? fileName;
        OutputWriter.WriteToFile(outputPath, data);
        return 0;
    }
}

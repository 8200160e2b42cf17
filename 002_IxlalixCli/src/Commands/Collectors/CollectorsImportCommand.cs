/*
 * Uploads a previously exported collection archive and prints the id the server assigns. A missing
 * file gives a message and exit code 1 before any client is built. Otherwise the whole file is
 * read into memory and sent as bytes.
 */
using System.ComponentModel;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Collectors;

public class CollectorsImportCommand : AsyncCommand<CollectorsImportCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<file>")]
        [Description("Path to the collection export zip file to import.")]
        public string File { get; set; } = "";
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        if (!System.IO.File.Exists(settings.File))
        {
            OutputWriter.Error($"File not found: {settings.File}");
            return 1;
        }

        var api = settings.CreateApiClient();

        var data = await System.IO.File.ReadAllBytesAsync(settings.File);
        var response = await api.ImportCollectorAsync(data, cancellationToken);
        // The response text has surrounding double quotes stripped, so "abc" is printed as abc.
        var id = response.Trim('"');
        OutputWriter.Success(id);
        return 0;
    }
}

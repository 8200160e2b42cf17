using System.ComponentModel;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Support;

/// <summary>
/// Downloads a support package (the service's logs and settings) and writes it to disk.
/// </summary>
public class SupportPackageCommand : AsyncCommand<SupportPackageCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandOption("--output|-o")]
        [Description("Destination path for the zip file. Defaults to filename from server.")]
        public string? Output { get; set; }
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        var (data, fileName) = await api.GetSupportPackageAsync(cancellationToken);

        // Without --output, the server's file name is used relative to the current directory.
        OutputWriter.WriteToFile(settings.Output ?? fileName, data);
        return 0;
    }
}

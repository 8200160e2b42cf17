/*
 * Has the server render a collection as an HTML report and saves it locally. The template name
 * defaults to "default" and is passed unchanged to the API. Without --output the file is named
 * after the collector id, so id abc123 gives abc123.html in the working directory.
 */
using System.ComponentModel;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;
using Ixlalix.Cli.Rendering;

namespace Ixlalix.Cli.Commands.Collectors;

public class CollectorsHtmlCommand : AsyncCommand<CollectorsHtmlCommand.Settings>
{
    public class Settings : BaseSettings
    {
        [CommandArgument(0, "<collectorId>")]
        [Description("The collection ID.")]
        public string CollectorId { get; set; } = "";

        [CommandOption("--output|-o")]
        [Description("Output file path (default: <collectorId>.html in current directory).")]
        public string? Output { get; set; }

        [CommandOption("--template|-t")]
        [Description("Template name (default: 'default').")]
        public string Template { get; set; } = "default";
    }

    public override async Task<int> ExecuteAsync(CommandContext context, Settings settings, CancellationToken cancellationToken)
    {
        var api = settings.CreateApiClient();
        var html = await api.GetHtmlAsync(settings.CollectorId, settings.Template, cancellationToken);

        var outputPath = settings.Output ?? $"{settings.CollectorId}.html";
        OutputWriter.WriteToFile(outputPath, html);
        return 0;
    }
}

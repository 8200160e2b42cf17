/*
 * Entry point that builds a Spectre.Console.Cli application with a root command and four branches:
 * apps, collectors, connections and support. Each branch registers its named subcommands. An
 * exception handler turns failures into console messages and exit codes. The arguments are
 * reordered by ArgumentNormalizer.Hoist before parsing. The int returned by RunAsync becomes the
 * process exit code.
 */
using Ixlalix.Cli.Commands;
using Ixlalix.Cli.Commands.Apps;
using Ixlalix.Cli.Commands.Collectors;
using Ixlalix.Cli.Commands.Connections;
using Ixlalix.Cli.Commands.Support;
using Ixlalix.Cli.Infrastructure;
using Spectre.Console;
using Spectre.Console.Cli;

// RootCommand is the default command, used when no branch word is given.
var app = new CommandApp<RootCommand>();

app.Configure(config =>
{
    config.SetApplicationName("ixlalix-cli");

    // A command is addressed as branch plus name, for example "collectors show".
    config.AddBranch<BranchSettings>("apps", apps =>
    {
        apps.SetDescription("Commands for working with Qlik apps.");
        apps.AddCommand<AppsListCommand>("list").WithDescription("List apps available on a connection.");
        apps.AddCommand<AppsStreamsCommand>("streams").WithDescription("List streams on a QSW connection.");
        apps.AddCommand<AppsBookmarksCommand>("bookmarks").WithDescription("List bookmarks for an app.");
    });

    config.AddBranch<BranchSettings>("collectors", collectors =>
    {
        collectors.SetDescription("Commands for managing collections.");
        collectors.AddCommand<CollectorsListCommand>("list").WithDescription("List all collections.");
        collectors.AddCommand<CollectorsStatusCommand>("status").WithDescription("Show current collection queue status.");
        collectors.AddCommand<CollectorsShowCommand>("show").WithDescription("Show details for a collection.");
        collectors.AddCommand<CollectorsCreateCommand>("create").WithDescription("Create a new collection for an app.");
        collectors.AddCommand<CollectorsLoadCommand>("load").WithDescription("Load a collection into memory and start analysis.");
        collectors.AddCommand<CollectorsDeleteCommand>("delete").WithDescription("Delete a collection.");
        collectors.AddCommand<CollectorsExportCommand>("export").WithDescription("Export a collection to a zip file.");
        collectors.AddCommand<CollectorsImportCommand>("import").WithDescription("Import a collection from a zip file.");
        collectors.AddCommand<CollectorsViewCommand>("view").WithDescription("Display a view from a collection.");
        collectors.AddCommand<CollectorsExportViewsCommand>("export-views").WithDescription("Export all views from a collection to CSV files.");
        collectors.AddCommand<CollectorsHtmlCommand>("html").WithDescription("Generate an HTML report for a collection.");
    });

    config.AddBranch<BranchSettings>("connections", connections =>
    {
        connections.SetDescription("Commands for managing connections.");
        connections.AddCommand<ConnectionsListCommand>("list").WithDescription("List configured connections.");
        connections.AddCommand<ConnectionsShowCommand>("show").WithDescription("Show details for a connection.");
        connections.AddCommand<ConnectionsTestCommand>("test").WithDescription("Test a connection.");
        connections.AddCommand<ConnectionsDeleteCommand>("delete").WithDescription("Delete a connection.");
    });

    config.AddBranch<BranchSettings>("support", support =>
    {
        support.SetDescription("Support utilities.");
        support.AddCommand<SupportPackageCommand>("package").WithDescription("Create a support package zip file.");
    });

    // Exit code 1 means the API or the network failed; -1 means a command-line usage error or any
    // other unexpected exception.
    config.SetExceptionHandler((ex, _) =>
    {
        if (ex is ApiNotFoundException or ApiBadRequestException or ApiConflictException or ApiUnexpectedResponseException)
        {
            // MarkupLineInterpolated escapes the interpolated message, so square brackets inside
            // it are not read as markup.
            AnsiConsole.MarkupLineInterpolated($"[red]Error:[/] {ex.Message}");
            return 1;
        }

        // Transport failures from HttpClient, such as an unreachable server, get the same one-line
        // output without a stack trace.
        if (ex is HttpRequestException)
        {
            AnsiConsole.MarkupLineInterpolated($"[red]Error:[/] {ex.Message}");
            return 1;
        }

        // Matching on the namespace covers every parsing and configuration exception type from the
        // library without listing them.
        if (ex.GetType().Namespace?.StartsWith("Spectre.Console.Cli", StringComparison.Ordinal) ?? false)
        {
            AnsiConsole.MarkupLineInterpolated($"[red]Error:[/] {ex.Message}");
            AnsiConsole.MarkupLine("[grey]Run with [yellow]--help[/] for usage.[/]");
            return -1;
        }

        // Exceptions not matched above are printed with a shortened stack trace.
        AnsiConsole.WriteException(ex, ExceptionFormats.ShortenEverything);
        return -1;
    });
});

return await app.RunAsync(ArgumentNormalizer.Hoist(args));

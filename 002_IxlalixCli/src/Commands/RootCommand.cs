using Spectre.Console;
using Spectre.Console.Cli;
using Ixlalix.Cli.Infrastructure;

namespace Ixlalix.Cli.Commands;

/// <summary>
/// Runs when no branch is given: names the branches and points at --help.
/// </summary>
public class RootCommand : Command<BaseSettings>
{
    public override int Execute(CommandContext context, BaseSettings settings, CancellationToken cancellationToken)
    {
        AnsiConsole.MarkupLine("[bold]ixlalix-cli[/]: command-line client of the IXLALIX Server at " + Markup.Escape(settings.Server));
        AnsiConsole.MarkupLine("Branches: [yellow]apps[/], [yellow]collectors[/], [yellow]connections[/], [yellow]support[/].");
        AnsiConsole.MarkupLine("[grey]Run with [yellow]--help[/] for usage, or [yellow]<branch> --help[/] for a branch's commands.[/]");
        return 0;
    }
}

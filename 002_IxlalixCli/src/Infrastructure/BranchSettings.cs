/*
 * Option-less settings base for the branches in Program, extended by BaseSettings.
 */
using Spectre.Console.Cli;

namespace Ixlalix.Cli.Infrastructure;

public class BranchSettings : CommandSettings
{
}

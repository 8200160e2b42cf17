/*
 * Global options for settings classes derived from this one, which ArgumentNormalizer also reads
 * through their CommandOption attributes to hoist them. Server and ApiKey default from environment
 * variables when they are not given, and CreateApiClient passes all three values to a new
 * IxlalixApiClient.
 */
using System.ComponentModel;
using Spectre.Console.Cli;

namespace Ixlalix.Cli.Infrastructure;

public class BaseSettings : BranchSettings
{
    [CommandOption("--debug")]
    [Description("Print HTTP requests and responses (including headers) to stderr.")]
    public bool Debug { get; set; }

    [CommandOption("--server|-s")]
    [Description("Base URL of the IXLALIX Server. Env: IXLALIX_SERVER. Default: http://localhost:5000")]
    public string Server { get; set; } = Environment.GetEnvironmentVariable("IXLALIX_SERVER") ?? "http://localhost:5000";

    [CommandOption("--api-key")]
    [Description("API key if UseApiAuth is enabled. Env: IXLALIX_API_KEY")]
    public string? ApiKey { get; set; } = Environment.GetEnvironmentVariable("IXLALIX_API_KEY");

    public IxlalixApiClient CreateApiClient()
    {
        return new IxlalixApiClient(Server, ApiKey, Debug);
    }
}

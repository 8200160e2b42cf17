/*
 * Names the two configuration storage kinds, file and database, as string constants.
 */
namespace Ixlalix.Shared.Configuration;

public static class ConfigurationRepoType
{
    public const string File = "file";
    public const string Database = "database";
}

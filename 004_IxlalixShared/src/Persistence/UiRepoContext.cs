/*
 * Entity Framework Core context for the UI store: a SQLite file, ixlalix-ui-repo.db, in the
 * configured repo folder, with one table of serialized flag states.
 */
using Microsoft.EntityFrameworkCore;

namespace Ixlalix.Shared.Persistence;

public class UiRepoContext : DbContext
{
    private static string repoFolder = ConfigurationRepository.GetConfiguration().RepoFolder;
    private string repoPath = Path.GetFullPath(Path.Combine(repoFolder, "ixlalix-ui-repo.db"));

    public DbSet<SerializedFlagState> SerializedFlagStates { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder options)
    {
        // The folder must exist before SQLite can create the database file in it.
        Directory.CreateDirectory(repoFolder);
        options.UseSqlite($"Data Source={repoPath}");
    }
}

public class SerializedFlagState
{
    public string SerializedFlagStateId { get; set; }
    public string SerializedData { get; set; }
}

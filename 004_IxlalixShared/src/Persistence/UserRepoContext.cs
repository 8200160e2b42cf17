/*
 * Entity Framework Core context for the user store: a SQLite file, ixlalix-user-repo.db, in the
 * configured repo folder, holding each user as one row of serialized JSON.
 */
using Microsoft.EntityFrameworkCore;

namespace Ixlalix.Shared.Persistence;

public class UserRepoContext : DbContext
{
    /// <summary>
    /// Read once, when the type is first used; every instance builds its database path from this
    /// folder.
    /// </summary>
    private static string repoFolder = ConfigurationRepository.GetConfiguration().RepoFolder;
    
    // Specify the database file path
    private string repoPath = Path.GetFullPath(
        Path.Combine(repoFolder, "ixlalix-user-repo.db"));

    // Define the IxlalixUser entity
    public DbSet<SerializedIxlalixUserBase> SerializedIxlalixUserBases { get; set; }

    // Configure the DbContext
    protected override void OnConfiguring(DbContextOptionsBuilder options)
    {
        Directory.CreateDirectory(repoFolder);
        options.UseSqlite($"Data Source={repoPath}");
    }
}

public class SerializedIxlalixUserBase
{
    public string SerializedIxlalixUserBaseId { get; set; }
    public string SerializedData { get; set; }
}

/*
 * Covers configuration persistence, protected settings, license limits in FeatureGovernor, the two
 * collection repositories, handling of damaged settings files, and patch path conversion. The
 * constructor runs before each test and points XDG_DATA_HOME at one temporary folder shared by the
 * class. Together with the serial XdgDataHome collection, this keeps every repository here working
 * in that folder instead of real user data.
 */
using Ixlalix.License.Shared.Model.License;
using Ixlalix.Shared.AppPatch;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Extensions;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Service;

namespace Ixlalix.Tests.Shared;

// ConfigurationRepository and the repositories read their folders from XDG_DATA_HOME (process mode),
// so these tests run alone, in a folder of their own.
[CollectionDefinition("XdgDataHome", DisableParallelization = true)]
public class XdgDataHomeCollection { }

[Collection("XdgDataHome")]
public class SharedTests
{
    /// <summary>
    /// Static, so it is created once for the class, while the constructor below sets it again for
    /// each test instance.
    /// </summary>
    private static readonly string Home = Path.Combine(Path.GetTempPath(), "ixlalix-tests-" + Guid.NewGuid().ToString("N"));

    public SharedTests()
    {
        Directory.CreateDirectory(Home);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Home);
    }

    [Fact]
    public void ConfigurationRepository_WritesDefaultsAndReadsThemBack()
    {
        Assert.StartsWith(Home, ConfigurationRepository.ConfigFilePath);
        // Deleting the file makes the next read create and write the defaults.
        File.Delete(ConfigurationRepository.ConfigFilePath);
        var created = ConfigurationRepository.GetConfiguration();
        Assert.True(File.Exists(ConfigurationRepository.ConfigFilePath));
        var read = ConfigurationRepository.GetConfiguration();
        Assert.Equal(5000, read.ApiPort);
        Assert.Equal("database", read.RepoType);
        // The second read gives back the same RepoFolder as the first, so that value comes from
        // the written file.
        Assert.Equal(created.RepoFolder, read.RepoFolder);
    }

    [Fact]
    public void ProtectedSetting_IsStoredProtectedAndReadBackPlain()
    {
        var config = ConfigurationRepository.GetConfiguration();
        config.ProxyCredentialPassword = "pr0xy-s3cret";
        ConfigurationRepository.SaveConfiguration(config);
        // The plain password must not appear in the written file, yet it must read back unchanged.
        Assert.DoesNotContain("pr0xy-s3cret", File.ReadAllText(ConfigurationRepository.ConfigFilePath));
        Assert.Equal("pr0xy-s3cret", ConfigurationRepository.GetConfiguration().ProxyCredentialPassword);
    }

    [Fact]
    public void FeatureGovernor_AppLimitRules()
    {
        // A default license is allowed to analyze an app.
        Assert.True(new FeatureGovernor(new IxlalixLicense()).AllowAnalysis("app1"));
        // A limit of 1 that is already used by app1 still lets app1 be analyzed again but refuses
        // app2.
        var full = new IxlalixLicense { Status = LicenseStatus.VALID, AppLimit = 1, AnalyzedApps = ["app1"] };
        var governor = new FeatureGovernor(full);
        Assert.True(governor.AllowAnalysis("app1"));
        Assert.False(governor.AllowAnalysis("app2"));
        // Without a VALID status, a higher AppLimit still refuses analysis.
        var unlicensed = new IxlalixLicense { AppLimit = 5 };
        Assert.False(new FeatureGovernor(unlicensed).AllowAnalysis("app1"));
    }

    [Fact]
    public void FeatureGovernor_SheetObjectLimitOnlyWhenUnlicensed()
    {
        // An unlicensed governor caps sheet objects at 100; a valid license gives -1.
        Assert.Equal(100, new FeatureGovernor(new IxlalixLicense()).SheetObjectLimit);
        Assert.Equal(-1, new FeatureGovernor(new IxlalixLicense { Status = LicenseStatus.VALID }).SheetObjectLimit);
    }

    [Fact]
    public async Task CollectionFileRepository_StoresAndReadsBack() => await StoreAndReadBack(new CollectionFileRepository());

    [Fact]
    public async Task SqliteCollectionRepository_StoresAndReadsBack()
    {
        // The database schema must exist before the repository stores anything.
        using (var context = new CollectionRepoContext())
            context.Database.EnsureCreated();
        await StoreAndReadBack(new CollectionRepository());
    }

    /// <summary>
    /// Shared by both ICollectionRepository implementations, so both must keep the same
    /// store-and-read behaviour.
    /// </summary>
    private static async Task StoreAndReadBack(ICollectionRepository repository)
    {
        var id = Guid.NewGuid().ToString();
        var collector = new Collector { Id = id, AppId = "app-1", AppName = "Sales", Status = CollectorStatus.Ready };
        var model = new MetaModel { CollectorId = id, Variables = [new VariableMeta { Name = "vToday" }] };
        await repository.SaveCollection(collector, model);

        Assert.True(repository.HasCollection(id));
        var readCollector = repository.LoadCollector(id);
        Assert.Equal("Sales", readCollector.AppName);
        Assert.Equal(CollectorStatus.Ready, readCollector.Status);
        Assert.Contains(repository.LoadCollectorIndex(), c => c.Id == id);
        var readModel = repository.LoadModel(id);
        Assert.Equal(id, readModel.CollectorId);
        Assert.Equal("vToday", Assert.Single(readModel.Variables).Name);
    }

    [Fact]
    public void Unreadable_stored_settings_are_not_overwritten()
    {
        var connections = ConnectionRepository.ConnectionConfigPath;
        var config = ConfigurationRepository.ConfigFilePath;
        ConfigurationRepository.GetConfiguration();
        // Saves both files so that the finally block can restore them; a missing connections file
        // is recorded as null.
        var saved = (File.Exists(connections) ? File.ReadAllText(connections) : null, File.ReadAllText(config));
        try
        {
            // Truncated JSON that still contains an id, used to check that a failed read leaves
            // the file untouched.
            File.WriteAllText(connections, "[{\"Id\":\"conn_a\",");
            var repository = new ConnectionRepository();
            Assert.Empty(repository.LoadConfigurationList());
            // Saving over unreadable content must throw instead of replacing it with the new list.
            Assert.ThrowsAny<Exception>(() => repository.SaveConfiguration(new ServerConnectionConfiguration()));
            Assert.Contains("conn_a", File.ReadAllText(connections));

            // A protected value that this machine can't decrypt is read as empty; the rest stays.
            File.WriteAllText(config, "{\"ApiPort\": 5123, \"ProxyCredentialPassword\": \"not-protected\"}");
            // The plain, undecryptable password does not stop the port from being read.
            Assert.Equal(5123, ConfigurationRepository.GetConfiguration().ApiPort);
            Assert.Contains("5123", File.ReadAllText(config));
        }
        finally
        {
            // A connections file that did not exist before the test is deleted instead of being
            // left behind.
            if (saved.Item1 == null) File.Delete(connections); else File.WriteAllText(connections, saved.Item1);
            File.WriteAllText(config, saved.Item2);
        }
    }

    [Fact]
    public void PatchPath_of_an_indexed_json_path()
    {
        // Dots become slashes and an index in brackets becomes its own path segment, for example
        // qFieldDefs[0] becomes qFieldDefs/0.
        Assert.Equal("qListObjectDef/qDef/qFieldDefs/0", PatchHelper.ToPatchPath("qListObjectDef.qDef.qFieldDefs[0]"));
        Assert.Equal("qHyperCubeDef/qDimensions/0/qDef", PatchHelper.ToPatchPath("qHyperCubeDef.qDimensions[0].qDef"));
    }
}

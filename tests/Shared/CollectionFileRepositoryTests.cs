/*
 * Saves a collection whose model holds a caught exception to the file repository in a fresh data
 * folder. It then loads the model back, checking that the error survives and that each variable's
 * meta id still points back to that same variable object.
 */
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Persistence;

namespace Ixlalix.Tests.Shared;

/// <summary>Collections stored as files (RepoType other than "database").</summary>
[Collection("XdgDataHome")]
public class CollectionFileRepositoryTests
{
    [Fact]
    public async Task Collection_with_a_thrown_error_is_stored_and_its_model_keeps_its_meta_links()
    {
        // Set before the repository is constructed, so that it writes under a new temporary folder
        // instead of a real data folder.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("ixlalix-file-repo").FullName);
        var repository = new CollectionFileRepository();
        var id = Guid.NewGuid().ToString();
        var model = new MetaModel { CollectorId = id, Variables = [new VariableMeta { Name = "vToday" }] };
        // Throwing and catching gives a genuinely thrown exception, with its stack trace, for the
        // serializer to store.
        try { throw new InvalidOperationException("engine"); }
        catch (Exception e) { model.CollectorErrors.Add(new CollectorError { ErrorMessage = e.Message, ErrorException = e }); }
        await repository.SaveCollection(new Collector { Id = id }, model);

        var read = repository.LoadModel(id);
        Assert.Equal("engine", Assert.Single(read.CollectorErrors).ErrorMessage);
        // The loaded variable must be the same instance as its MetaId.MetaEntity, so loading
        // restores the back link and does not hand back a copy.
        Assert.Same(read.Variables[0], read.Variables[0].MetaId.MetaEntity);
    }
}

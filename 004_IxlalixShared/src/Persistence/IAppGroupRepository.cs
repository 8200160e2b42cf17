/*
 * App group storage: list all, get by id with a nullable result, save returning a group, delete
 * reporting a bool, and a name check that can leave out one id.
 */
using System.Collections.Generic;
using Ixlalix.Shared.Model.AppGroups;

namespace Ixlalix.Shared.Persistence;

public interface IAppGroupRepository
{
    IEnumerable<AppGroup> GetAll();
    AppGroup? Get(string id);
    AppGroup Save(AppGroup group);
    bool Delete(string id);
    bool ExistsByName(string name, string? excludeId = null);
}

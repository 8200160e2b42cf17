/*
 * Server connection configuration store: save, load with or without a connection id, list all, and
 * delete by id, which reports a bool.
 */
using System.Collections.Generic;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Shared.Persistence;

public interface IConnectionRepository
{
    void SaveConfiguration(ServerConnectionConfiguration config);
    ServerConnectionConfiguration LoadConfiguration();
    ServerConnectionConfiguration LoadConfiguration(string connectionId);
    List<ServerConnectionConfiguration> LoadConfigurationList();
    bool DeleteConfiguration(string connectionId);
}

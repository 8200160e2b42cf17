/*
 * Keeps server connection configurations as one JSON array in ServerConnection.json under the
 * configured connection folder. Each public method first reads the whole list through
 * LoadConfigurationList, which renumbers Order by file position. Saves and deletes then write the
 * full list back, sorted by Order. Entries are matched by Id.
 */
using System.Diagnostics.CodeAnalysis;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Converters;
using System.Text.Json;
using System.Text.Json.Serialization;
using NLog;

namespace Ixlalix.Shared.Persistence;

public class ConnectionRepository : IConnectionRepository
{
    private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Read once, when the class is first used, so the file path stays fixed for the life of the
    /// process.
    /// </summary>
    private static readonly string repoFolder = ConfigurationRepository.GetConfiguration().ConnectionFolder;
    public static readonly string ConnectionConfigPath = Path.Combine(repoFolder, "ServerConnection.json");
    
    
    /// <summary>
    /// Writes every settable property, including those holding null, and leaves read-only
    /// properties out of the file; enums are written as their names.
    /// </summary>
    private static JsonSerializerOptions _jsonSaveOptions = new()
    {
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.Never,
        IgnoreReadOnlyProperties = true,
        Converters = { new JsonStringEnumConverter() }
    };
    
    private static JsonSerializerOptions _jsonLoadOptions = new()
    {
        Converters = { new SingleToListJsonConverter<ServerConnectionConfiguration>(), new JsonStringEnumConverter() }
    };
    

    public void SaveConfiguration(ServerConnectionConfiguration config)
    {
        var list = LoadConfigurationList();
        // An unreadable file loads as an empty list; writing that back would erase every stored
        // connection, so the file is left as it is.
        if (list.Count == 0 && File.Exists(ConnectionConfigPath) && LoadFromFile(ConnectionConfigPath) == null)
            throw new InvalidDataException($"{ConnectionConfigPath} cannot be read; it was not overwritten.");

        // An entry with the same Id is replaced in place, otherwise the config is appended.
        // SaveToFile sorts by Order, so the saved config's own Order value decides where it lands
        // in the file.
        var index = list.FindIndex(x => x.Id == config.Id);
        if (index != -1)
        {
            list[index] = config;
        }
        else
        {
            list.Add(config);
        }

        SaveToFile(list, ConnectionConfigPath);
    }

    public ServerConnectionConfiguration LoadConfiguration()
    {
        return LoadConfiguration("");
    }

    public ServerConnectionConfiguration LoadConfiguration(string connectionId)
    {
        var list = LoadConfigurationList();

        var config = list.Find(x => x.Id == connectionId);
        if (config == null)
        {
            // With nothing stored, a new default configuration is returned and is not saved.
            if (list.Count <= 0)
            {
                return new ServerConnectionConfiguration();
            }
            config = list.ElementAt(0);
        }

        return config;
    }
    
    public List<ServerConnectionConfiguration> LoadConfigurationList()
    {
        try
        {
            var list = LoadFromFile(ConnectionConfigPath);
            // A missing file creates an empty one, so later loads find a file; an unreadable file is left as it is.
            if (list == null)
            {
                list = new List<ServerConnectionConfiguration>();
                if (!File.Exists(ConnectionConfigPath)) SaveToFile(list, ConnectionConfigPath);
            }

            // Order is rebuilt from file position on every load. Three stored entries get 100, 200
            // and 300, whatever values they were saved with.
            var i = 100;
            foreach (var item in list)
            {
                item.Order = i;
                i += 100;
            }

            return list;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public bool DeleteConfiguration(string connectionId)
    {
        var list = LoadConfigurationList();

        // Returns false and leaves the file unchanged when no entry has this id.
        var index = list.FindIndex(x => x.Id == connectionId);
        if (index == -1)
        {
            return false;
        }

        list.RemoveAt(index);
        SaveToFile(list, ConnectionConfigPath);
        return true;
    }

    private void SaveToFile(List<ServerConnectionConfiguration> list, string filepath)
    {
        // Creates the folder first so that the first save into a new connection folder can
        // succeed.
        Directory.CreateDirectory(Path.GetDirectoryName(filepath));
        var json = JsonSerializer.Serialize(list.OrderBy(x => x.Order).ToList(), _jsonSaveOptions);
        File.WriteAllText(filepath, json);
    }

    /// <summary>
    /// Returns null both for a missing file or folder, logged at Info, and for any other read or
    /// parse failure, logged at Error. A null return alone therefore does not tell a missing file
    /// from an unreadable one.
    /// </summary>
    private static List<ServerConnectionConfiguration> LoadFromFile(string filepath)
    {
        try
        {
            var text = File.ReadAllText(filepath);
            return JsonSerializer.Deserialize<List<ServerConnectionConfiguration>>(text, _jsonLoadOptions);
        }
        catch (Exception ex) when (ex is FileNotFoundException or DirectoryNotFoundException)
        {
            logger.Info(ex, "No server configuration found");
        }
        catch (Exception ex)
        {
            logger.Error(ex, ex.Message);
        }

        return null;
    }
}

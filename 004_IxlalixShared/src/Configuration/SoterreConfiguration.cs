/*
 * Per-server settings that pair a QlikServer name with a SoterreServer address and an API key,
 * plus a list wrapper that finds and replaces entries by QlikServer, ignoring case. The API key is
 * plain text in memory, protected while serializing and unprotected while deserializing.
 */
using Microsoft.AspNetCore.DataProtection;
using Ixlalix.Shared.Protection;

namespace Ixlalix.Shared.Configuration;

public class SoterreConfiguration : ConfigurationBase
{
    private string _apiKey = "";

    public string ApiKey
    {
        get
        {
            if (_isSerializing)
                // We don't want to serialize the unencrypted value
                return _dataProtector?.Protect(_apiKey) ?? "";
            else
                return _apiKey;
        }
        set
        {
            // A null result, whether from the input or from UnprotectOrNull, becomes an empty
            // string, so the key is never null.
            value = (_isDeserializing ? UnprotectOrNull(_dataProtector, value) : value) ?? "";
            if (_apiKey != value)
            {
                _apiKey = value;                
            }
        }
    }
    public string SoterreHost
    {
      // SoterreServer must hold an absolute URI. The result is its host name without scheme or
      // port, and an empty or relative value makes the Uri constructor throw.
      get => new Uri(SoterreServer).Host;
    }
    public string QlikServer { get; set; } = "";
    public string SoterreServer { get; set; } = "";
    private IDataProtector _dataProtector;

    public SoterreConfiguration()
    {
        _dataProtector = DataProtection.GetDataProtector();
    }
}

public class SoterreConfigurations
{
    public List<SoterreConfiguration> Configurations { get; set; }

    public SoterreConfigurations(List<SoterreConfiguration> configurations)
    {
        Configurations = configurations;
    }

    public SoterreConfiguration? GetConfiguration(string server)
    {
        return Configurations.Find(x => x.QlikServer.Equals(server, System.StringComparison.OrdinalIgnoreCase));
    }

    public SoterreConfiguration? GetConfigurationForSoterreHost(string host)
    {
        // Parses the SoterreServer of each entry it checks until it finds a match, so an
        // unparsable entry ahead of the match throws.
        return Configurations.Find(x => x.SoterreHost.Equals(host, System.StringComparison.OrdinalIgnoreCase));
    }

    public void SetConfiguration(SoterreConfiguration config)
    {
        // QlikServer acts as the key: the first case-insensitive match is replaced, otherwise the
        // entry is appended, so repeated calls for one server add no duplicates.
        var index = Configurations.FindIndex(x => x.QlikServer.Equals(config.QlikServer, System.StringComparison.OrdinalIgnoreCase));
        if (index != -1)
        {
            Configurations[index] = config;
        }
        else
        {
            Configurations.Add(config);
        }
    }
}

// Stand-in for Audit.NET's Audit.Core configuration (Audit.NET is not served): one global data provider.
namespace Audit.Core;

/// <summary>
/// UseCustomProvider on a Setup configurator replaces the one global DataProvider.
/// </summary>
public abstract class AuditDataProvider
{
    public abstract Task<object> InsertEventAsync(AuditEvent auditEvent);
}

public interface IConfigurator
{
    IConfigurator UseCustomProvider(AuditDataProvider provider);
}

public static class Configuration
{
    public static AuditDataProvider DataProvider { get; set; }

    public static IConfigurator Setup() => new Configurator();

    private class Configurator : IConfigurator
    {
        public IConfigurator UseCustomProvider(AuditDataProvider provider)
        {
            DataProvider = provider;
            return this;
        }
    }
}

// Stand-in for Audit.NET.Serilog (not served): writes each audit event as one Serilog information entry.
using Audit.Core;
using Newtonsoft.Json;

namespace Audit.Serilog.Configuration
{
    public interface ISerilogConfigurator
    {
        ISerilogConfigurator Logger(global::Serilog.ILogger logger);
        ISerilogConfigurator Message(Func<AuditEvent, string> message);
    }

    public static class SerilogConfiguratorExtensions
    {
        public static IConfigurator UseSerilog(this IConfigurator configurator, Action<ISerilogConfigurator> config)
        {
            var provider = new SerilogDataProvider();
            config(provider);
            return configurator.UseCustomProvider(provider);
        }
    }

    internal class SerilogDataProvider : AuditDataProvider, ISerilogConfigurator
    {
        private global::Serilog.ILogger _logger;
        private Func<AuditEvent, string> _message = e => JsonConvert.SerializeObject(e);

        public ISerilogConfigurator Logger(global::Serilog.ILogger logger)
        {
            _logger = logger;
            return this;
        }

        public ISerilogConfigurator Message(Func<AuditEvent, string> message)
        {
            _message = message;
            return this;
        }

        /// <summary>
        /// Always logs at Information here; Audit.NET.Serilog lets the level be configured.
        /// </summary>
        public override Task<object> InsertEventAsync(AuditEvent auditEvent)
        {
            (_logger ?? global::Serilog.Log.Logger).Information("{AuditMessage:l}", _message(auditEvent));
            return Task.FromResult<object>(null);
        }
    }
}

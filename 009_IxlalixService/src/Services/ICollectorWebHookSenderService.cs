/*
 * Registers a collector id together with a reply URI.
 */
namespace Ixlalix.Service.Services
{
    public interface ICollectorWebHookSenderService
    {
       
        void AddCollector(string CollectorId, string replyUri);
    }
}

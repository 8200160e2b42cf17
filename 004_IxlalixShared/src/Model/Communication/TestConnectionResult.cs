/*
 * Carries the outcome of a connection test as a result string and a message.
 */
namespace Ixlalix.Shared.Model.Communication
{
    public class TestConnectionResult
    {
        public string Result { get; set; }
        public string Message { get; set; }
    }
}

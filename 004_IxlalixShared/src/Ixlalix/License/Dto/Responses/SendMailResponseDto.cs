/*
 * Carries a message text and an identifier as a response payload.
 */
namespace Ixlalix.License.Dto.Responses
{
    public class SendMailResponseDto
    {
        public string Message { get; set; }
        public string Id { get; set; }
    }
}

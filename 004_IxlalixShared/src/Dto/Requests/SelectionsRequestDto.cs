/*
 * Payload of meta IDs plus a Siblings flag; MetaIds is null unless it is set.
 */
namespace Ixlalix.Shared.Dto.Requests
{
    public class SelectionsRequestDto
    {
        public IEnumerable<int> MetaIds { get; set; }
        public bool Siblings { get; set; }
    }
}

/*
 * Request payload with a connection ID, dimension and expression arrays, a bookmark and a set
 * expression; unset members stay null.
 */
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Shared.Dto.Requests
{
    public class CalculateRequestDto
    {
        public string ConnectionId { get; set; }
        public string[] Dimensions { get; set; }
        public string[] Expressions { get; set; }
		public string Bookmark { get; set; }
		public string ContextSetExpression { get; set; }
	}
}

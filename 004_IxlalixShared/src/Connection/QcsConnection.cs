/*
 * Pairs a cloud location with the HTTP client used to call it.
 */
using System.Net.Http;
using Qlik.Engine;

namespace Ixlalix.Shared.Connection;
public class QcsConnection
{
    public IQcsLocation? QcsLocation { get; init; }
    public HttpClient? HttpClient { get; init; }
}

using Ixlalix.Shared.Configuration;
using Ixlalix.Soterre.Data.Response;

namespace Ixlalix.Soterre.Service;

public interface ISoterreService
{
    ISoterreHttpService HttpService { get; }

    Task<BaseResponse<JavaVersionInfoResponse>> GetJavaVersion(string qlikServer);

    Task<BaseResponse<TimelineResponse>> GetTimeline(string qlikServer, string artifact, DateTime since);

    SoterreConfiguration GetSoterreConfiguration(string qlikServer);
}

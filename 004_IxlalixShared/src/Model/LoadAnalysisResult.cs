/*
 * Reports the outcome of loading an analysis. Each static factory builds a new result whose
 * Success, Status and Message agree, so callers can test Success or switch on Status. Only
 * Successful sets Success to true, and it leaves Message null; every other factory sets a message.
 */
namespace Ixlalix.Shared.Model;

public class LoadAnalysisResult
{
    public bool Success { get; set; }
    public LoadAnalysisStatus Status { get; set; }
    public string? Message { get; set; }

    public static LoadAnalysisResult Successful() =>
        new()
        {
            Success = true,
            Status = LoadAnalysisStatus.Ready
        };

    public static LoadAnalysisResult NotFound() =>
        new()
        {
            Success = false,
            Status = LoadAnalysisStatus.NotFound,
            Message = "The analysis was not found."
        };

    /// <summary>
    /// A null message falls back to the default text, so Message is never null from this factory.
    /// </summary>
    public static LoadAnalysisResult LoadFailed(string? message = null) =>
        new()
        {
            Success = false,
            Status = LoadAnalysisStatus.LoadFailed,
            Message = message ?? "Failed to load the analysis."
        };

    /// <summary>
    /// The count is put into the text as given: Timeout(30) produces "Timed out waiting for the
    /// analysis to be ready after 30 seconds."
    /// </summary>
    public static LoadAnalysisResult Timeout(int timeoutSeconds) =>
        new()
        {
            Success = false,
            Status = LoadAnalysisStatus.Timeout,
            Message = $"Timed out waiting for the analysis to be ready after {timeoutSeconds} seconds."
        };

    public static LoadAnalysisResult Error(string message) =>
        new()
        {
            Success = false,
            Status = LoadAnalysisStatus.Error,
            Message = message
        };
}

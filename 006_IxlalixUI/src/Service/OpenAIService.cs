using System.Collections.Generic;
using System.Threading.Tasks;
using Ixlalix.Shared.Service;
using OpenAI_API;
using OpenAI_API.Chat;

namespace Ixlalix.UI.Service;

/// <summary>
/// Explains expressions through the OpenAI chat API with the key the configuration holds; it is
/// enabled only when a key is set.
/// </summary>
public class OpenAIService : IOpenAIService
{
    /// <summary>
    /// The key is read from configuration on every access, so a changed key applies to the next
    /// request without rebuilding this service.
    /// </summary>
    private readonly IIxlalixConfigurationService _configurationService;

    public OpenAIService(IIxlalixConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }

    private string ApiKey => _configurationService.GetConfiguration().OpenAIApiKey;

    /// <summary>
    /// A null or empty key disables the feature. The explain methods do not check this themselves,
    /// so callers test it first.
    /// </summary>
    public bool IsEnabled => !string.IsNullOrEmpty(ApiKey);

    public async Task<string> ExplainExpression(string expression) =>
        (await new OpenAIAPI(ApiKey).Chat.CreateChatCompletionAsync(Request(expression, 0.0d))).ToString();

    public IAsyncEnumerable<ChatResult> ExplainExpressionEnumerableAsync(string expression, double temperature = 0.0d) =>
        new OpenAIAPI(ApiKey).Chat.StreamChatEnumerableAsync(Request(expression, temperature));

    /// <summary>
    /// The system message comes before the user's expression. Both methods share this request and
    /// differ only in temperature.
    /// </summary>
    private static ChatRequest Request(string expression, double temperature) => new()
    {
        Model = OpenAI_API.Models.Model.ChatGPTTurbo,
        Temperature = temperature,
        Messages =
        {
            new ChatMessage(ChatMessageRole.System, "You explain Qlik Sense expressions: what the expression calculates, step by step, in plain language."),
            new ChatMessage(ChatMessageRole.User, expression)
        }
    };
}

/*
 * Explains an expression through a chat model, either as one string or as streamed chat results.
 * IsEnabled tells callers whether to offer it.
 */
using OpenAI_API.Chat;

namespace Ixlalix.UI.Service
{
    public interface IOpenAIService
    {
        Task<string> ExplainExpression(string expression);
        /// <summary>
        /// Temperature defaults to 0.0.
        /// </summary>
        IAsyncEnumerable<ChatResult> ExplainExpressionEnumerableAsync(string expression, double temperature = 0.0d);
        bool IsEnabled { get; }
    }
}

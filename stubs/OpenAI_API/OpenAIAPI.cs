// Replacement for OpenAI_API (OkGoodDog), the chat part only: OpenAIAPI.Chat sends chat completion
// requests (plain or streamed as server-sent events) to the endpoint that ApiUrlFormat/ApiVersion name.
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using OpenAI_API.Chat;

namespace OpenAI_API
{
    public class APIAuthentication
    {
        public APIAuthentication(string apiKey) => ApiKey = apiKey;
        public string ApiKey { get; set; }
        public static implicit operator APIAuthentication(string apiKey) => new(apiKey);
    }

    public class OpenAIAPI
    {
        public OpenAIAPI(APIAuthentication? apiKeys = null)
        {
            // A null argument leaves Auth null, so requests go out with no Authorization header,
            // whereas OpenAI_API's own constructor falls back to a key from the environment or a
            // config file.
            Auth = apiKeys;
            Chat = new ChatEndpoint(this);
        }

        public APIAuthentication? Auth { get; set; }
        /// <summary>{0} is the version, {1} the endpoint, as "https://api.openai.com/{0}/{1}".</summary>
        public string ApiUrlFormat { get; set; } = "https://api.openai.com/{0}/{1}";
        public string ApiVersion { get; set; } = "v1";
        public HttpClient? HttpClient { get; set; }
        public ChatEndpoint Chat { get; }

        internal string Url(string endpoint) => string.Format(ApiUrlFormat, ApiVersion, endpoint);

        internal HttpClient Client()
        {
            var client = HttpClient ?? new HttpClient();
            if (!string.IsNullOrEmpty(Auth?.ApiKey))
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Auth.ApiKey);
            return client;
        }
    }
}

namespace OpenAI_API.Models
{
    public class Model
    {
        public Model(string name) => ModelID = name;
        public string ModelID { get; set; }
        public static implicit operator string(Model model) => model.ModelID;
        public static implicit operator Model(string name) => new(name);
        public static Model ChatGPTTurbo => new("gpt-3.5-turbo");
        public static Model GPT4 => new("gpt-4");
        public static Model GPT4_Turbo => new("gpt-4-turbo");
        public override string ToString() => ModelID;
    }
}

namespace OpenAI_API.Chat
{
    public class ChatMessageRole
    {
        private ChatMessageRole(string value) => Value = value;
        public string Value { get; }
        public static ChatMessageRole System { get; } = new("system");
        public static ChatMessageRole User { get; } = new("user");
        public static ChatMessageRole Assistant { get; } = new("assistant");
        public static ChatMessageRole FromString(string role) => new(role);
        public override string ToString() => Value;
        public override bool Equals(object? obj) => obj is ChatMessageRole r && r.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
    }

    public class ChatMessage
    {
        public ChatMessage() { }
        public ChatMessage(ChatMessageRole role, string content) { Role = role; Content = content; }

        [JsonIgnore] public ChatMessageRole? Role { get; set; }
        [JsonPropertyName("role")] public string? RoleName { get => Role?.Value; set => Role = value == null ? null : ChatMessageRole.FromString(value); }
        [JsonPropertyName("content")] public string? Content { get; set; }
    }

    public class ChatRequest
    {
        [JsonPropertyName("model")] public string? Model { get; set; } = "gpt-3.5-turbo";
        [JsonPropertyName("messages")] public IList<ChatMessage> Messages { get; set; } = new List<ChatMessage>();
        [JsonPropertyName("temperature")] public double? Temperature { get; set; }
        [JsonPropertyName("max_tokens")] public int? MaxTokens { get; set; }
        [JsonPropertyName("stream")] public bool Stream { get; internal set; }
    }

    public class ChatChoice
    {
        [JsonPropertyName("index")] public int Index { get; set; }
        [JsonPropertyName("message")] public ChatMessage? Message { get; set; }
        [JsonPropertyName("delta")] public ChatMessage? Delta { get; set; }
        [JsonPropertyName("finish_reason")] public string? FinishReason { get; set; }
        public override string ToString() => Message?.Content ?? Delta?.Content ?? string.Empty;
    }

    public class ChatResult
    {
        [JsonPropertyName("id")] public string? Id { get; set; }
        [JsonPropertyName("model")] public string? Model { get; set; }
        [JsonPropertyName("choices")] public IReadOnlyList<ChatChoice> Choices { get; set; } = new List<ChatChoice>();
        public override string ToString() => Choices.FirstOrDefault()?.ToString() ?? string.Empty;
    }

    public class ChatEndpoint
    {
        private readonly OpenAIAPI _api;
        internal ChatEndpoint(OpenAIAPI api) => _api = api;

        private HttpRequestMessage Request(ChatRequest request, bool stream)
        {
            request.Stream = stream;
            // The body is written with System.Text.Json defaults, so an unset Temperature or
            // MaxTokens goes out as JSON null, whereas OpenAI_API leaves null properties out of
            // the request.
            return new HttpRequestMessage(HttpMethod.Post, _api.Url("chat/completions"))
            {
                Content = new StringContent(JsonSerializer.Serialize(request), Encoding.UTF8, "application/json"),
            };
        }

        public async Task<ChatResult> CreateChatCompletionAsync(ChatRequest request)
        {
            using var response = await _api.Client().SendAsync(Request(request, false));
            var body = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode) throw new HttpRequestException($"Chat completion failed ({(int)response.StatusCode}): {body}");
            return JsonSerializer.Deserialize<ChatResult>(body) ?? new ChatResult();
        }

        public async IAsyncEnumerable<ChatResult> StreamChatEnumerableAsync(ChatRequest request, [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            using var response = await _api.Client().SendAsync(Request(request, true), HttpCompletionOption.ResponseHeadersRead, cancellationToken);
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException($"Chat completion failed ({(int)response.StatusCode}): {await response.Content.ReadAsStringAsync(cancellationToken)}");
            using var reader = new StreamReader(await response.Content.ReadAsStreamAsync(cancellationToken));
            string? line;
            while ((line = await reader.ReadLineAsync(cancellationToken)) != null)
            {
                if (!line.StartsWith("data:")) continue;
                var data = line.Substring(5).Trim();
                if (data == "[DONE]") yield break;
                var result = JsonSerializer.Deserialize<ChatResult>(data);
                if (result != null) yield return result;
            }
        }
    }
}

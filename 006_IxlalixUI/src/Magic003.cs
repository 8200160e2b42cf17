/*
 * Wraps HTTP calls that list, create, enable or disable, and delete API keys, runs a one-time
 * user-base upgrade when the host starts, and reads and sets the NLog minimum level through a
 * configuration variable. All API key calls share one base route taken from StringTable.bhg, and
 * the per-key calls append a second StringTable piece and the key's Guid. Failures in these
 * services are logged and turned into an empty list, null or nothing, so callers never see the
 * exception. StringTable keeps a concurrent int-keyed cache, several state fields and a
 * little-endian binary stream reader.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Ixlalix.Shared.Dto.Requests;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Service;
using Ixlalix.UI.Service;

internal static partial class StringTable
{
    /// <summary>
    /// Thread-safe map keyed by int, created in the static constructor before any other StringTable
    /// member runs.
    /// </summary>
    static ConcurrentDictionary<int, string> cache;
    static short header;
    static BinaryStreamReader reader;
    static byte[] data;
    static StringTableFlags flags;
    static byte[] key;
    static int seed;
    static int position;
    static int count;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static StringTable() {
        int offset;
        int baseValue = 1251613140;
        offset = 1222609627 - baseValue;
        cache = new ConcurrentDictionary<int, string>();
        seed += -~-~-~~-~(-1705553177 + baseValue - offset);
        flags |= StringTableFlags.Initialized;
    }

    private sealed class BinaryStreamReader
    {
        Stream input;
        byte[] buffer;

        public BinaryStreamReader(Stream stream) {
            input = stream;
            buffer = new byte[4];
        }

        public Stream BaseStream => input;

        public short ReadInt16() {
            FillBuffer(2);
            // Little-endian order puts the low byte first, so the bytes 0x34 then 0x12 give
            // 0x1234.
            return (short)(buffer[0] | buffer[1] << 8);
        }

        public int ReadInt32() {
            FillBuffer(4);
            return buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
        }

        static void ThrowEndOfStream() {
            throw new EndOfStreamException();
        }

        /// <summary>
        /// Loops because Stream.Read may return fewer bytes than requested. A 0 return before
        /// length bytes have arrived throws EndOfStreamException, and a length of 1 uses ReadByte,
        /// where -1 marks the end.
        /// </summary>
        void FillBuffer(int length) {
            int offset = 0;
            int read = 0;
            if (length == 1) {
                read = input.ReadByte();
                if (read == -1)
                    ThrowEndOfStream();
                buffer[0] = (byte)read;
                return;
            }

            do {
                read = input.Read(buffer, offset, length - offset);
                if (read == 0)
                    ThrowEndOfStream();
                offset += read;
            } while (offset < length);
        }

        /// <summary>
        /// The fields are cleared before the stream is closed, so a second Close finds input null
        /// and does nothing.
        /// </summary>
        public void Close() {
            Stream stream = input;
            input = null;
            stream?.Close();
            buffer = null;
        }

        /// <summary>
        /// Unlike FillBuffer, this stops quietly at the end of the stream and returns an array
        /// trimmed to the bytes actually read. A length of 0 calls Read once with count 0 and
        /// returns an empty array.
        /// </summary>
        public byte[] ReadBytes(int length) {
            if (length < 0)
                throw new ArgumentOutOfRangeException();
            byte[] result = new byte[length];
            int offset = 0;
            do {
                int read = input.Read(result, offset, length);
                if (read == 0)
                    break;
                offset += read;
                length -= read;
            } while (length > 0);
            if (offset != result.Length) {
                byte[] trimmed = new byte[offset];
                Buffer.BlockCopy(result, 0, trimmed, 0, offset);
                result = trimmed;
            }
            return result;
        }
    }
}

internal sealed class ApiKeyService : IApiKeyService
{
    readonly IHttpService httpService;
    readonly ILogger<ApiKeyService> logger;

    public ApiKeyService(IHttpService httpService, ILogger<ApiKeyService> logger) {
        // Null dependencies throw ArgumentException rather than ArgumentNullException, with a
        // message taken from StringTable.bhg.
        this.httpService = httpService ?? throw new ArgumentException(StringTable.bhg(-874753378));
        this.logger = logger ?? throw new ArgumentException(StringTable.bhg(-874727278));
    }

    /// <summary>
    /// A failed GET yields an empty list, so callers cannot tell an error from having no keys.
    /// </summary>
    public async Task<List<ApiKeyResponseDto>> GetApiKeys() {
        try {
            return await httpService.Get<List<ApiKeyResponseDto>>(StringTable.bhg(-874620853));
        } catch (Exception ex) {
            logger.LogError(ex, ex.Message);
            return new List<ApiKeyResponseDto>();
        }
    }

    public async Task<CreatedApiKeyResponseDto> CreateApiKey(CreateApiKeyRequestDto request) {
        try {
            // Posts to the same base route that GetApiKeys reads, and a null result means the
            // failure was logged.
            var r = await httpService.Post<CreateApiKeyRequestDto, CreatedApiKeyResponseDto>(StringTable.bhg(-874620853), request);
            return r;
        } catch (Exception ex) {
            logger.LogError(ex, ex.Message);
            return null;
        }
    }

    public async Task<ApiKeyResponseDto> SetApiKeyEnabled(Guid id, bool enabled) {
        try {
            var req = new UpdateApiKeyRequestDto { Enabled = enabled };
            // The route is the base route, then a second StringTable piece, then the Guid, and the
            // body carries only Enabled.
            var result = await httpService.Patch<UpdateApiKeyRequestDto, ApiKeyResponseDto>($"{StringTable.bhg(-874620853)}{StringTable.bhg(-874761261)}{id}", req);
            return result;
        } catch (Exception ex) {
            logger.LogError(ex, ex.Message);
            return null;
        }
    }

    public async Task DeleteApiKey(Guid id) {
        try {
            // Errors are logged and swallowed, so the returned task completes normally even when
            // the delete fails.
            await httpService.Delete($"{StringTable.bhg(-874620853)}{StringTable.bhg(-874761261)}{id}");
        } catch (Exception ex) {
            logger.LogError(ex, ex.Message);
        }
    }
}

internal sealed class UserBaseUpgradeService : IHostedService
{
    readonly IServiceScopeFactory scopeFactory;
    readonly ILogger<UserBaseUpgradeService> logger;

    public UserBaseUpgradeService(IServiceScopeFactory scopeFactory, ILogger<UserBaseUpgradeService> logger) {
        this.scopeFactory = scopeFactory ?? throw new ArgumentNullException(StringTable.bhg(-874530091));
        this.logger = logger ?? throw new ArgumentNullException(StringTable.bhg(-874530104));
    }

    public async Task StartAsync(CancellationToken cancellationToken) {
        try {
            // A scope lets IUIUserService be resolved even if it is registered as scoped, and the
            // scope is disposed once the upgrade ends. Any failure is logged instead of rethrown,
            // so host startup continues.
            using (var scope = scopeFactory.CreateScope()) {
                var uiUserService = scope.ServiceProvider.GetRequiredService<IUIUserService>();
                await uiUserService.UpgradeUserBase();
            }
        } catch (Exception ex) {
            logger.LogError(ex, StringTable.bhg(-874530042));
        }
    }

    public Task StopAsync(CancellationToken cancellationToken) {
        // There is nothing to stop, because the upgrade finishes inside StartAsync.
        return Task.CompletedTask;
    }
}

internal static class LoggerHolder
{
    static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>The minimum level of the UI log (the logLevel variable its rules read).</summary>
    public static string GetMinLogLevel() => NLog.LogManager.Configuration?.Variables["logLevel"]?.Render(NLog.LogEventInfo.CreateNullEvent());

    public static void SetMinLogLevel(string level)
    {
        // LogLevel.FromString rejects unknown names, and the level's canonical Name is stored.
        // ReconfigExistingLoggers then makes already-created loggers apply the rules again.
        NLog.LogManager.Configuration.Variables["logLevel"] = NLog.LogLevel.FromString(level).Name;
        NLog.LogManager.ReconfigExistingLoggers();
    }
}

/*
 * Serializes access to one opened Qlik app through a single-slot semaphore. Each GetAppAsync call
 * waits for the lock, reuses the cached QlikApp while its session still reports an app, and
 * otherwise calls the supplied open function and caches the result. A forced refresh disposes the
 * cached app first. Open failures are reported through the collectError callback and rethrown as
 * AppOpenException, leaving the cache empty. Dispose takes the same lock, then releases and
 * disposes it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Qlik.Engine;
using Qlik.Sense.JsonRpc;
using Ixlalix.Shared.Exceptions;
using Ixlalix.Shared.Model.Apps;

namespace Ixlalix.Service.MetaCollectors;

/// <summary>
/// Wraps an async app-opening function so that the open is performed at most once even
/// when multiple collectors request the app concurrently.
/// </summary>
public sealed class ThreadSafeAppProvider : IDisposable
{
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();
    private readonly Func<Task<QlikApp>> _openAppAsync;
    /// <summary>
    /// Capacity of one makes GetAppAsync and Dispose mutually exclusive, and each wait is paired
    /// with a Release in a finally block.
    /// </summary>
    private readonly SemaphoreSlim _openLock = new(1, 1);
    private readonly int _engineTimeoutSeconds;
    /// <summary>
    /// Receives the operation name, a message and the exception; it is called for both dispose
    /// failures and open failures.
    /// </summary>
    private readonly Action<string, string, Exception> _collectError;

    /// <summary>
    /// Null until the first successful open; reset to null after a forced dispose, a failed open,
    /// or Dispose.
    /// </summary>
    private QlikApp _openResult;

    public ThreadSafeAppProvider(Func<Task<QlikApp>> openAppAsync, int engineTimeoutSeconds, Action<string, string, Exception> collectError)
    {
        _openAppAsync = openAppAsync ?? throw new ArgumentNullException(nameof(openAppAsync));
        _engineTimeoutSeconds = engineTimeoutSeconds;
        _collectError = collectError ?? throw new ArgumentNullException(nameof(collectError));
    }

    /// <summary>
    /// Yields null rather than throwing when no app is cached.
    /// </summary>
    public AppOpenProgressData OpenData => _openResult?.OpenData;

    /// <summary>
    /// Returns the open app, opening it on demand. Set <paramref name="forceNew"/> to true to dispose
    /// the previous app and open a fresh connection.
    /// </summary>
    public async Task<IApp> GetAppAsync(bool forceNew = false)
    {
        await _openLock.WaitAsync().ConfigureAwait(false);
        try
        {
            var app = _openResult?.App;
            // Reuse needs both a cached app and a session that still reports an app; otherwise
            // control falls through to a new open.
            if (forceNew is false && app is not null && app.Session?.App is not null)
            {
                _logger.Debug("forcing new=false, and found an earlier app == not null. We will use it");
                // Seconds are converted to milliseconds, so a setting of 30 becomes 30000, and it
                // is set again on every successful return.
                RpcConnection.Timeout = _engineTimeoutSeconds * 1000;
                return app;
            }

            // Dispose errors are reported but not rethrown, and the cache is cleared in finally so
            // the open below starts from an empty slot.
            if (forceNew is true && app is not null && app.Session?.App is not null)
            {
                try
                {
                    app.Dispose();
                }
                catch (Exception ex)
                {
                    _collectError("CollectData", ex.Message, ex);
                }
                finally
                {
                    _openResult = null;
                }
            }

            try
            {
                // Runs while the lock is held, so concurrent callers queue here instead of opening
                // duplicate apps.
                _openResult = await _openAppAsync().ConfigureAwait(false);
                _logger.Debug($"Closed old session and then forcing new=true, and created a new session/app. we will use the new session from now on");
                RpcConnection.Timeout = _engineTimeoutSeconds * 1000;
                return _openResult?.App;
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex);
                // A timeout gets a message naming the configured seconds, for example
                // "timeout(30s)"; any other failure gets the dialog-box hint followed by the
                // original message.
                string extraMessage = ex is TimeoutException ? $"Could not open document due to timeout({_engineTimeoutSeconds}s). You can increase Engine timeout value in IXLALIX Config" : "Please close any dialogbox there could be in Qlik Sense and try again.\r\n" + ex.Message;
                // The retry hint is appended only for a non-timeout failure whose message begins
                // with the task-model text.
                if (ex is not TimeoutException && ex.Message.StartsWith("Task model in use detected."))
                {
                    extraMessage += @"Close any dialog box in Qlik Sense and IXLALIX will automatically retry. You can also increase retries in Ixlalix.Service.exe.config";
                }

                _collectError("CollectData", extraMessage, ex);
                _openResult = null;
                // The caller gets the original exception wrapped, after it has already been
                // reported through the callback.
                throw new AppOpenException(extraMessage, ex);
            }
        }
        finally
        {
            _openLock.Release();
        }
    }

    public void Dispose()
    {
        try
        {
            // Wait for any in-flight open/get operation to finish before disposing.
            _openLock.Wait();
            var app = _openResult?.App;
            if (app is not null)
            {
                try
                {
                    app.Dispose();
                }
                catch (Exception ex)
                {
                    // Reported under the "Dispose" operation name and swallowed, so the lock is
                    // still released below.
                    _collectError("Dispose", ex.Message, ex);
                }
            }

            _openResult = null;
        }
        finally
        {
            _openLock.Release();
            // The semaphore is disposed right after its release, so the provider cannot be used
            // again.
            _openLock.Dispose();
        }
    }
}

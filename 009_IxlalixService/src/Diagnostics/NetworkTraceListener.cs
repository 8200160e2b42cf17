/*
 * Logs the events of .NET networking event sources through NLog while at least one trace is
 * active, and does so only when debug logging is on. Start creates one shared listener, adds to a
 * reference count and returns a handle; disposing that handle calls Stop. The last Stop disposes
 * the listener. The shared instance and count are changed only under _syncRoot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using NLog;
using LogLevel = NLog.LogLevel;

namespace Ixlalix.Service.Diagnostics;

public sealed class NetworkTraceListener : EventListener
{
    private static readonly Logger _logger = LogManager.GetLogger("Ixlalix.Service.Diagnostics.NetworkTraceListener");

    private static readonly object _syncRoot = new object();

    private static NetworkTraceListener _instance;

    /// <summary>
    /// Number of live TraceHandles; the listener exists only while this is above zero.
    /// </summary>
    private static int _activeCount;

    private static readonly HashSet<string> FullSources = new HashSet<string>
    {
        "System.Net.Http",
        "System.Net.Sockets",
        "System.Net.NameResolution"
    };

    private static readonly HashSet<string> SecuritySources = new HashSet<string> { "System.Net.Security" };

    private sealed class NoOpHandle : IDisposable
    {
        public static readonly NoOpHandle Instance = new NoOpHandle();

        public void Dispose()
        {
        }
    }

    private sealed class TraceHandle : IDisposable
    {
        private readonly string _context;

        /// <summary>
        /// Makes repeated Dispose calls decrement the count only once.
        /// </summary>
        private bool _disposed;

        public TraceHandle(string context)
        {
            _context = context;
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                Stop(_context);
            }
        }
    }

    private NetworkTraceListener()
    {
    }

    public static IDisposable Start(string context)
    {
        // Returns the no-op handle without touching the count, so its Dispose has nothing to undo.
        if (!_logger.IsDebugEnabled)
        {
            return NoOpHandle.Instance;
        }

        lock (_syncRoot)
        {
            _activeCount++;
            if (_instance == null)
            {
                _instance = new NetworkTraceListener();
            }
        }

        _logger.Debug("[NetworkTrace] Start " + context);
        return new TraceHandle(context);
    }

    private static void Stop(string context)
    {
        _logger.Debug("[NetworkTrace] Stop " + context);
        lock (_syncRoot)
        {
            // Pre-decrement, so two Starts give 2, the first Stop leaves 1 and the listener
            // running, and the second reaches 0 and disposes it.
            if (--_activeCount == 0)
            {
                _instance?.Dispose();
                _instance = null;
            }
        }
    }

    /// <summary>
    /// The listener calls this for every event source, existing or created later. Full sources get
    /// every keyword at Verbose, while the security source gets only keyword bit 1.
    /// </summary>
    protected override void OnEventSourceCreated(EventSource eventSource)
    {
        if (FullSources.Contains(eventSource.Name))
        {
            EnableEvents(eventSource, EventLevel.Verbose, EventKeywords.All);
        }
        else if (SecuritySources.Contains(eventSource.Name))
        {
            EnableEvents(eventSource, EventLevel.Verbose, (EventKeywords)1L);
        }
    }

    protected override void OnEventWritten(EventWrittenEventArgs eventData)
    {
        // Swallows any failure so that no exception escapes back into the code that wrote the
        // event.
        try
        {
            EventLevel level = eventData.Level;
            // Critical, Error and Warning events map to Warn, and all other levels, including
            // Informational and Verbose, map to Debug.
            LogLevel logLevel = ((level == EventLevel.Critical || level == EventLevel.Error || level == EventLevel.Warning) ? LogLevel.Warn : LogLevel.Debug);
            _logger.Log(logLevel, "[NetworkTrace] " + eventData.EventSource.Name + "." + eventData.EventName + " " + FormatPayload(eventData));
        }
        catch
        {
        }
    }

    private static string FormatPayload(EventWrittenEventArgs eventData)
    {
        if (eventData.Payload == null || eventData.Payload.Count == 0)
        {
            return string.Empty;
        }

        // Uses p0, p1 and so on when no names are given, so two unnamed values print as "p0=a
        // p1=b". Zip stops at the shorter of the two sequences.
        IEnumerable<string> enumerable = eventData.PayloadNames ?? Enumerable.Select<int, string>(Enumerable.Range(0, eventData.Payload.Count), (int i) => $"p{i}");
        return string.Join(" ", Enumerable.Zip(enumerable, eventData.Payload, (string name, object value) => $"{name}={value}"));
    }
}

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Qlik.Engine;
using Ixlalix.Service.Exceptions;

namespace Ixlalix.Service.MetaCollectors;

/// <summary>
/// Wraps IApp operations with caching for expression validation and object retrieval.
/// Thread-safe with SemaphoreSlim for surgical app opening operations.
/// </summary>
public class AppWrapper : IAppWrapper
{
    /// <summary>
    /// Cleared never; reassigned only under _appLock, so a dead session is replaced by the next
    /// GetAppAsync call.
    /// </summary>
    private IApp? _app;
    private readonly Func<bool, Task<IApp>> _getAppCallback;
    private readonly ConcurrentDictionary<string, string> _expandExpressionsCache = new();
    private readonly ConcurrentDictionary<string, CheckExpressionResult?> _checkExpressionsCache = new();
    private readonly ConcurrentDictionary<string, GenericObjectProperties> _getGenericObjectCache = new();
    private readonly SemaphoreSlim _appLock = new(1, 1);


    /// <summary>
    /// Initializes a new instance with a callback to retrieve the app instance.
    /// </summary>
    public AppWrapper(Func<bool, Task<IApp>> getAppCallback)
    {
        _getAppCallback = getAppCallback;
        
    }

    /// <summary>
    /// Gets the app instance, initializing it on first call if needed.
    /// Thread-safe and safe for concurrent access.
    /// </summary>
    public async Task<IApp> GetAppAsync(bool forceNew = false)
    {
        await _appLock.WaitAsync().ConfigureAwait(false);
        try
        {
            // A cached app whose session no longer reports an app is treated as gone and fetched
            // again.
            if (_app == null || _app.Session?.App == null)
            {
                // The callback always receives true, whatever forceNew holds; forceNew is not read
                // anywhere in this method.
                var app = await _getAppCallback.Invoke(true);
                _app = app ?? throw new InvalidOperationException("Failed to retrieve app instance.");
            }
        }
        finally
        {
            _appLock.Release();
        }
        // Read after the lock is released, so a concurrent call may already have swapped in a
        // newer app.
        return _app;
    }

    /// <summary>
    /// Checks an expression with caching to avoid repeated validation.
    /// If the expression reports an error and labels are provided, it is checked again using those labels.
    /// </summary>
    public async Task<CheckExpressionResult?> CheckExpressionAsync(string expression,
        IEnumerable<string>? labels = null)
    {
        // A cached null result is also returned here, because TryGetValue succeeds on a stored
        // null.
        if (_checkExpressionsCache.TryGetValue(expression, out var result))
        {
            return result;
        }

        var app = await GetAppAsync();
        var originalResult = await app.CheckExpressionAsync(expression);
        //on an error with labels supplied, check again using the labels
        if (!string.IsNullOrEmpty(originalResult.ErrorMsg) && labels != null)
        {
            // Results that depend on labels are not cached, so a later call without labels still
            // sees the plain check.
            var customLabelResult = await app.CheckExpressionAsync(expression, labels);
            //the label-based result is returned without caching
            return customLabelResult;
        }
        //cache and return the validation result
        return _checkExpressionsCache.GetOrAdd(expression, _ => originalResult);
    }


    /// <summary>
    /// Gets generic object properties with caching to avoid repeated retrieval.
    /// </summary>
    public async Task<GenericObjectProperties> GetGenericObjectProperties(string objectId)
    {
        if (_getGenericObjectCache.TryGetValue(objectId, out var cachedProps))
        {
            // Properties are cached per object ID for the wrapper's lifetime; later edits to the
            // object are not seen.
            return cachedProps!;
        }
        var app = await GetAppAsync();
        GenericObject? genericObject = null;
        try
        {
            genericObject = await app.GetGenericObjectAsync(objectId) ??
                            throw new GenericObjectException("Could not retrieve generic object with ID: " + objectId);
        }
        catch (Exception ex)
        {
            //overly specific catch for known  qix issue where a missing object results in this error
            if (ex?.InnerException?.InnerException is NullReferenceException nre)
            {
                throw new GenericObjectException("Could not retrieve generic object with ID: " + objectId, ex);
            }
            //rethrow preserving the original stack trace
            throw;
        }

        var properties = await genericObject.GetPropertiesAsync();
        // If another caller cached this ID first, its properties win and this fetch is dropped.
        return _getGenericObjectCache.GetOrAdd(objectId, _ => properties);
    }

    /// <summary>
    /// Gets a generic object by ID from the app.
    /// </summary>
    public async Task<GenericObject?> GetGenericObjectAsync(string objectId)
    {
        var app = await GetAppAsync();
        // No caching and no translation of the missing-object error, unlike
        // GetGenericObjectProperties.
        GenericObject? genericObject = await app.GetGenericObjectAsync(objectId);
        return genericObject;
    }

    /// <summary>
    /// Expands a Qlik expression with caching to reduce server load.
    /// </summary>
    public async Task<string> ExpandExpressionAsync(string expression)
    {
        if (_expandExpressionsCache.TryGetValue(expression, out var cachedResult))
        {
            return cachedResult;
        }

        var app = await GetAppAsync();
        var result = await app.ExpandExpressionAsync(expression);
        // Entries are never evicted, so memory grows with the number of distinct expressions.
        return _expandExpressionsCache.GetOrAdd(expression, _ => result);
    }
} // Close the class

/*
 * Reads an app's load script into a ScriptMeta and limits the engine call with the timeout.
 * Cancellation before the call is rethrown. A timeout or any other failure returns a new
 * ScriptMeta whose Error holds the message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Qlik.Engine;
using Qlik.Sense.RestClient;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.MetaCollectors.Collectors;

public static class ScriptCollector
{
    public static async Task<(IScriptMetaBase Script, IEnumerable<CollectorError> Errors)> CollectAsync(IApp app, TimeSpan timeout, CancellationToken ct)
    {
        IList<CollectorError> errors = [];
        IScriptMetaBase meta = new ScriptMeta();

        try
        {
            ct.ThrowIfCancellationRequested();
            // WaitAsync gets no token, so once the call has started, cancellation does not cut the
            // wait short.
            meta.ScriptContent = await app.GetScriptAsync().WaitAsync(timeout).ConfigureAwait(false);
            return (meta, errors);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception e)
        {
            // Failures with exactly this message still set Error but add no entry to the error
            // list.
            if (!e.Message.Equals("Failed to get a response."))
                errors.Add(ErrorCollector.CollectError("ScriptCollector", "Script Collector Error: " + e.Message, e, ErrorLevel.Error));
            return (new ScriptMeta() { Error = e.Message }, errors);
        }
    }
}

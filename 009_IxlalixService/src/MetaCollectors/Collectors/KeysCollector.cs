/*
 * Fetches the key records from a Qlik app's tables-and-keys model, bounded by a timeout.
 * Cancellation is rethrown, while any other failure, timeout included, yields an empty list with
 * one error.
 */
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.QlikAppMetada;
using Qlik.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
namespace Ixlalix.Service.MetaCollectors.Collectors;

public static class KeysCollector
{

    public static async Task<(IEnumerable<SourceKeyRecord>, IEnumerable<CollectorError>)> CollectAsync(IApp app, TimeSpan timeout, CancellationToken ct)
    {
        var resultTables = new List<SourceKeyRecord>();
        var resultErrors = new List<CollectorError>();
        try
        {
            ct.ThrowIfCancellationRequested();
            var src = await app.GetTablesAndKeysAsync(new Size(), new Size(), 0, true).WaitAsync(timeout, ct);
            // A null response or null key collection falls back to the empty list.
            var v = src?.K?.ToList();
            return (v ?? resultTables, resultErrors);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            resultErrors.Add(ErrorCollector.CollectError(CollectorNames.KeysCollector, $"Failed to collect key fields: {ex.Message}", ex, nameof(QlikSense.CalculatedFields)));
            return (resultTables, resultErrors);
        }
    }
}

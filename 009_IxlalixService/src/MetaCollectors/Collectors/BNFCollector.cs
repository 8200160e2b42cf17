using Qlik.Engine;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using NLog;

namespace Ixlalix.Service.MetaCollectors.Collectors;

/// <summary>
/// Collects BNF (Backus-Naur Form) definitions for Qlik expressions.
/// </summary>
public static class BNFCollector
{
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Collects BNF metadata from an app.
    /// </summary>
    /// <param name="locationFacade">The location facade providing access to connection and location.</param>
    /// <param name="app">The opened Qlik app instance.</param>
    /// <param name="qlikEngineVersion">The Qlik Engine version.</param>
    /// <param name="ct">Cancellation token to check.</param>
    /// <returns>Tuple of (ExpressionBNFMeta if found, collection errors).</returns>
    public static async Task<(ExpressionBNFMeta? Meta, IEnumerable<CollectorError> Errors)> CollectAsync(
        LocationFacade? locationFacade,
        IApp? app,
        string? qlikEngineVersion,
        CancellationToken ct)
    {
        var errors = new List<CollectorError>();
        
        try
        {
            // Checked only at entry; GetExpressionBNFAsync is not cancellable here.
            ct.ThrowIfCancellationRequested();

            if (locationFacade == null)
            {
                Logger.Warn("LocationFacade is unavailable for BNF collection");
                // A missing facade is logged but returns no error entry, unlike a null app, which
                // falls through to the error below.
                return (null, errors);
            }

            // Get BNF data from the provided app
            IEnumerable<IBNFDef>? bnfDefs = null;
            
            // The facade is only null-checked; the grammar itself always comes from the app.
            if (app != null)
            {
                var bnfResult = await app.GetExpressionBNFAsync();
                bnfDefs = bnfResult.BnfDefs;
            }

            if (bnfDefs != null)
            {
                var expressionBNFMeta = new ExpressionBNFMeta
                {
                    QlikEngineVersion = qlikEngineVersion,
                    Definitions = bnfDefs.Cast<BNFDef>().ToList()
                };
                return (expressionBNFMeta, errors);
            }

            // Could not collect BNF data from available sources
            errors.Add(ErrorCollector.CollectError(
                "BNF Collection",
                "Could not retrieve expression BNF metadata from available apps",
                null,
                category: IxlalixErrorMessages.CAT_COLLECTOR_ERROR));
        }
        catch (OperationCanceledException)
        {
            // Rethrown so cancellation is never reported as a collection failure.
            throw;
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error collecting BNF metadata");
            errors.Add(ErrorCollector.CollectError(
                "BNF Collection",
                ex.Message,
                ex,
                category: IxlalixErrorMessages.CAT_COLLECTOR_ERROR));
        }

        return (null, errors);
    }
} // Close the class

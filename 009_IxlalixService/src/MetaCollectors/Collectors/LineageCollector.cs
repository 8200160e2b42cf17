using NLog;
using Qlik.Engine;
using Qlik.Sense.JsonRpc;
using Ixlalix.Service.Helpers;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using static System.Net.WebRequestMethods;
using static System.Reflection.Metadata.BlobBuilder;

namespace Ixlalix.Service.MetaCollectors.Collectors
{
    /// <summary>
    /// Collects lineage information from the Qlik app, including statements and discriminators, 
    /// converting them to LineageMeta and reporting any errors encountered during the process.
    /// </summary>
    public static class LineageCollector
    {
        /// <summary>
        /// Collect lineage information from the app, including statements and discriminators, converting them to LineageMeta and reporting any errors encountered during the process.
        /// </summary>
        /// <param name="appWrapper">The app wrapper to access app methods and handle errors.</param>
        /// <returns>A tuple containing the collected LineageCollection and a list of CollectorErrors encountered during collection.</returns>
        public static async Task<(LineageCollection lineage, IEnumerable<CollectorError> errors)> CollectAsync(IAppWrapper appWrapper, CancellationToken ct)
        {
            // wait for the app to be ready, then get the lineage info, handling any errors that may occur
            var app = await appWrapper.GetAppAsync();
            // Entries are numbered from 0 in the order the app returns them, so the sequence keeps
            // the lineage order.
            var lineage = new LineageCollection();
            var errors = new List<CollectorError>();
            var sequence = 0;

            IEnumerable<LineageInfo> lineageInfos;
            try
            {
                lineageInfos = await app.GetLineageAsync();
            }
            catch (Exception ex)
            {
                // Only the "no lineage available" message is turned into a user-facing note rather
                // than a collector error. If the engine changes that text, the case falls through
                // to the generic error branch.
                if (ex.Message.StartsWith("No lineage available for app"))
                {
                    lineage.Error = "Lineage is not available in this app"; // set a user-friendly error message if lineage is not available
                }
                else
                {
                    // collect the error and return the empty lineage collection
                    errors.Add(ErrorCollector.CollectError(nameof(app.GetLineageAsync), $"An exception occurred while getting lineage information from the app: {ex.Message}", ex));
                }
                // If the lineage fetch fails, the method returns early with an empty LineageMetas
                // list. Callers get either lineage.Error or one collected error, never both.
                return (lineage, errors);
            }

            // collect each lineage entry and add it to the lineage collection, collecting any errors that occur during collection
            foreach (var l in lineageInfos)
            {
                try
                {
                    // Cancellation is checked once per entry. It is rethrown below rather than
                    // recorded as an error, so a cancelled run does not return partial results.
                    ct.ThrowIfCancellationRequested();
                    (var result, var errorCollector) = await Collect(l?.Discriminator ?? string.Empty, l?.Statement ?? string.Empty, sequence++);
                    lineage.LineageMetas.Add(result);
                    errors.AddRange(errorCollector);
                }
                catch (OperationCanceledException)
                {
                    // This must stay ahead of the general catch, otherwise cancellation would be
                    // swallowed as an ordinary collection error.
                    throw;
                }
                catch (Exception ex)
                {
                    // collect the error, using the sequence number to provide context for the error
                    errors.Add(ErrorCollector.CollectError(nameof(app.GetLineageAsync), $"An exception occurred while collecting lineage sequence {sequence} from the app: {ex.Message}", ex));
                }
            }

            return (lineage, errors);
        }

        /// <summary>
        /// Collect a single lineage entry by copying its discriminator, statement and sequence number into a lineage meta object.
        /// </summary>
        /// <param name="discriminator">The discriminator from the lineage entry.</param>
        /// <param name="statement">The statement from the lineage entry.</param>
        /// <param name="sequence">The sequence number of the lineage entry for ordering.</param>
        /// <returns>The collected lineage meta object and a list of CollectorErrors encountered during collection.</returns>
        public static async Task<(LineageMeta lineage, IEnumerable<CollectorError> errors)> Collect(string discriminator, string statement, int sequence)
        {
            var errors = new List<CollectorError>();
            var lineage = new LineageMeta();

            try
            {
                // Nulls are normalised to empty strings here as well as in the caller, so
                // LineageMeta never holds a null discriminator or statement.
                lineage.Discriminator = discriminator ?? string.Empty;
                lineage.Statement = statement ?? string.Empty;
                lineage.Sequence = sequence;
            }
            catch (Exception ex)
            {
                errors.Add(ErrorCollector.CollectError(lineage, message: $"An exception occurred while collecting lineage sequence {sequence} from the app: {ex.Message}", exception: ex));
            }

            return (lineage, errors);
        }
    }
}

/*
 * Preloads a fixed list of analysis views for one collector and starts tasks handed in by callers.
 * Both go through one shared Polly pipeline whose concurrency limiter admits one operation at a
 * time, with up to 40 waiting. Because of this, view loads and task starts on the same instance
 * wait on each other. Work that arrives when the queue is full is rejected and passed to
 * OnRateLimitRejected.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.RateLimiting;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.ViewModels;
using Ixlalix.UI.Service;
using System.Threading.RateLimiting;

internal sealed partial class AnalysisPrimer : IAnalysisPrimerService
{
    private readonly ILogger<AnalysisPrimer> logger;
    /// <summary>
    /// Built once per instance. PermitLimit 1 admits one operation at a time, and QueueLimit 40
    /// caps the waiters, so it holds at most one running plus 40 queued before it rejects.
    /// </summary>
    private readonly ResiliencePipeline pipeline;

    public AnalysisPrimer(ILogger<AnalysisPrimer> logger)
    {
        // A null logger fails construction here, before the pipeline is built.
        this.logger = logger ?? throw new ArgumentNullException(StringTable.bhg(-874618232));
        pipeline = new ResiliencePipelineBuilder()
            .AddRateLimiter(new RateLimiterStrategyOptions
            {
                DefaultRateLimiterOptions = new ConcurrencyLimiterOptions { PermitLimit = 1, QueueLimit = 40 },
                OnRejected = OnRateLimitRejected
            })
            .Build();
    }

    public void Run(Task task)
    {
        try
        {
            // Only the Start call holds the permit, so the limiter serializes starts, and the
            // task's own work continues after the permit is released. The task must not have been
            // started yet, because Task.Start throws on a started task.
            pipeline.Execute(ct => task.Start(), CancellationToken.None);
        }
        catch (RateLimiterRejectedException e)
        {
            // A rejection is logged and swallowed; any other exception reaches the caller.
            logger.LogError(e.ToString());
        }
    }

    public void Run(IAnalysisService analysisService, string collectorId)
    {
        // The 20 loads are queued without being awaited and their results dropped, so the method
        // returns at once and the views are fetched one by one, oldest first. One call leaves 19
        // queued and a second brings this to 39. A third call made while all of these still wait
        // overflows the queue of 40, and those loads fail through OnRejected.
        _ = pipeline.ExecuteAsync<IEnumerable<ActionViewModel>>(async ct => await analysisService.GetViewAsync<ActionViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<AnalysisFlagViewModel>>(async ct => await analysisService.GetViewAsync<AnalysisFlagViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<AppInfoViewModel>>(async ct => await analysisService.GetViewAsync<AppInfoViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<BookmarkViewModel>>(async ct => await analysisService.GetViewAsync<BookmarkViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<CalcTimeViewModel>>(async ct => await analysisService.GetViewAsync<CalcTimeViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<CollectorErrorViewModel>>(async ct => await analysisService.GetViewAsync<CollectorErrorViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<DimensionViewModel>>(async ct => await analysisService.GetViewAsync<DimensionViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<ExpressionViewModel>>(async ct => await analysisService.GetViewAsync<ExpressionViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<ExtensionViewModel>>(async ct => await analysisService.GetViewAsync<ExtensionViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<FunctionViewModel>>(async ct => await analysisService.GetViewAsync<FunctionViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<LineageViewModel>>(async ct => await analysisService.GetViewAsync<LineageViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<KpiViewModel>>(async ct => await analysisService.GetViewAsync<KpiViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<KeyViewModel>>(async ct => await analysisService.GetViewAsync<KeyViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<MetaCountView>>(async ct => await analysisService.GetViewAsync<MetaCountView>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<MemoryMeta>>(async ct => await analysisService.GetViewAsync<MemoryMeta>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<TableViewModel>>(async ct => await analysisService.GetViewAsync<TableViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<TableFieldView>>(async ct => await analysisService.GetViewAsync<TableFieldView>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<SheetViewModel>>(async ct => await analysisService.GetViewAsync<SheetViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<VariableViewModel>>(async ct => await analysisService.GetViewAsync<VariableViewModel>(collectorId, true, default(KpiScope)));
        _ = pipeline.ExecuteAsync<IEnumerable<VizObjectViewModel>>(async ct => await analysisService.GetViewAsync<VizObjectViewModel>(collectorId, true, default(KpiScope)));
    }
}

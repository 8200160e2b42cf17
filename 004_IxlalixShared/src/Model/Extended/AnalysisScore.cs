/*
 * Turns a KPI snapshot of an app and the project's scoring weights into a points score and a
 * per-metric breakdown. Each of the six metric getters scales a fraction, capped at 1, by the
 * points that weights.MaxPoints grants for that metric's weight. GetScore first checks that the
 * inputs are complete, then adds the six results. GetScoreBreakdownComponents depends on the same
 * check and lists each positively weighted metric with its target, actual value and points. Error
 * and warning counts come from summing flag counts by the level the project configuration assigns
 * to each flag type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Resources;
using Ixlalix.Shared.ViewModels;

#nullable enable

namespace Ixlalix.Shared.Model.Extended
{
    public class AnalysisScore
    {
        private readonly KpiViewModel _kpi;
        private readonly ProjectConfiguration _projectConfig;

        public KpiScope KpiScope => _kpi.KpiScope;
        public bool IsPublishedApp => _kpi.Published;

        /// <summary>
        /// Fraction of the data model taken by unused fields, e.g. 200 of 1000 gives 0.2. It is 0
        /// when the model size is zero or negative, which avoids dividing by zero.
        /// </summary>
        private double unusedDataModelPercentage
        {
            get
            {
                if (_kpi.DataModelSize <= 0)
                {
                    return 0;
                }
                return ((double)_kpi.UnusedFieldSize / (double)_kpi.DataModelSize);
            }
        }

        /// <summary>
        /// Both counts are recomputed from the KPI flag counts on every read, using the configured
        /// level of each flag type.
        /// </summary>
        private int errorFlagCount
        {
            get { return FlagCountForLevel(_projectConfig, AnalysisFlagLevel.Error); }
        }

        private int warningFlagCount
        {
            get { return FlagCountForLevel(_projectConfig, AnalysisFlagLevel.Warning); }
        }

        private AnalysisScoreWeights weights
        {
            // A project without weights gets a newly constructed AnalysisScoreWeights, created
            // again on every read.
            get { return _projectConfig.AnalysisScoreWeights ?? new AnalysisScoreWeights(); }
        }


        private int ScoreUnusedDataModelPercentage
        {
            get
            {
                // Full points while the unused share is at or below the target, then the fraction
                // drops by the excess. With target 0.1 and share 0.3, delta is 0.8, giving 80% of
                // the max points truncated toward zero.
                double delta = 1 + weights.UnusedDataModelPercentageTarget - unusedDataModelPercentage;
                double score = Math.Min(delta, 1);
                return (int)(score * MaxPoints(weights.UnusedDataModelPercentageWeight));
            }
        }

        private int ScoreErrorFlagCount
        {
            get
            {
                if (weights.ErrorFlagCountMax > 0)
                {
                    // Falls linearly from full points at zero errors to zero at ErrorFlagCountMax
                    // or more. With max 10 and 4 errors, (10 - 4) / 10 = 0.6 of the max points,
                    // truncated.
                    return (int)((double)(weights.ErrorFlagCountMax - Math.Min(errorFlagCount, weights.ErrorFlagCountMax)) / weights.ErrorFlagCountMax * MaxPoints(weights.ErrorFlagCountWeight));
                }
                else
                {
                    // With no positive max the metric is all or nothing: full points only when
                    // there are no error flags.
                    return errorFlagCount == 0 ? MaxPoints(weights.ErrorFlagCountWeight) : 0;
                }
            }
        }

        private int ScoreWarningFlagCount
        {
            get
            {
                if (weights.WarningFlagCountMax > 0)
                {
                    // Same scaling as the error metric, using the warning max and warning weight.
                    return (int)((double)(weights.WarningFlagCountMax - Math.Min(warningFlagCount, weights.WarningFlagCountMax)) / weights.WarningFlagCountMax * MaxPoints(weights.WarningFlagCountWeight));
                }
                else
                {
                    return warningFlagCount == 0 ? MaxPoints(weights.WarningFlagCountWeight) : 0;
                }
            }
        }

        private int ScoreExpressionComplexity
        {
            get
            {
                // An average at or under the target earns full points. Above it, the fraction lost
                // is the excess relative to the target, capped at 1, so twice the target or more
                // earns zero.
                if (_kpi.AverageExpressionComplexityScore <= weights.ExpressionComplexityTarget)
                {
                    return MaxPoints(weights.ExpressionComplexityWeight);
                }
                else
                {
                    double delta = _kpi.AverageExpressionComplexityScore - weights.ExpressionComplexityTarget;
                    // A target of 0 makes delta / 0 positive infinity, so any positive average
                    // takes the full penalty.
                    double penalty = Math.Min(delta / weights.ExpressionComplexityTarget, 1);
                    // Rounded, where the other metrics truncate. With target 10 and average 13,
                    // the penalty is 0.3, giving 70% of the max points.
                    return (int)Math.Round((1 - penalty) * MaxPoints(weights.ExpressionComplexityWeight));
                }
            }
        }

        private int ScoreVizMasterMeasureCoverage
        {
            get
            {
                // Coverage relative to its target, capped at 1. Coverage 0.6 against target 0.8
                // gives 0.75 of the max points, truncated.
                double coverage = Math.Min(_kpi.VizMasterMeasureCoverage / weights.VizMasterMeasureCoverageTarget, 1);
                int score = (int)(coverage * MaxPoints(weights.VizMasterMeasureCoverageWeight));
                return score;
            }
        }

        private int ScoreVizMasterDimensionCoverage
        {
            get
            {
                // Same scaling as measure coverage, using the dimension coverage, target and
                // weight.
                double coverage = Math.Min(_kpi.VizMasterDimensionCoverage / weights.VizMasterDimensionCoverageTarget, 1);
                int score = (int)(coverage * MaxPoints(weights.VizMasterDimensionCoverageWeight));
                return score;
            }
        }

        /// <summary>
        /// Returns -1 when the KPI data or configuration is incomplete, 0 when the total weight is
        /// 0, and otherwise the sum of the six metric points.
        /// </summary>
        public int GetScore()
        {
            // Will return -1 if _kpi is not initialized
            if (_projectConfig == null || _kpi == null)
            {
                return -1;
            }
            if (_kpi.FlagTypeCounts == null)
            {
                return -1;
            }
            // Coverage of -1 or NaN also yields -1. These checks guard the metric getters, which
            // read FlagTypeCounts and coverage without null checks of their own.
            if (_kpi.VizMasterDimensionCoverage == -1d || _kpi.VizMasterMeasureCoverage == -1d)
            {
                return -1;
            }
            // If VizMasterDimension(Measure)Coverage is NaN this means that master activity was not possible to collect
            if (Double.IsNaN(_kpi.VizMasterDimensionCoverage) || Double.IsNaN(_kpi.VizMasterMeasureCoverage))
            {
                return -1;
            }

            // Zero total weight returns 0 before any per-metric points are computed.
            if (weights.TotalWeight == 0)
            {
                return 0;
            }

            // Each getter re-reads weights and recounts flags independently, so one call walks
            // FlagTypeCounts twice, once for each level.
            int score =
                ScoreUnusedDataModelPercentage +
                ScoreErrorFlagCount +
                ScoreWarningFlagCount +
                ScoreVizMasterMeasureCoverage +
                ScoreVizMasterDimensionCoverage +
                ScoreExpressionComplexity;



            return score;
        }

        /// <summary>
        /// One breakdown row: metric name, target and actual value as preformatted strings, plus
        /// points earned and points possible.
        /// </summary>
        public class ScoreComponent
        {
            public string Metric { get; set; }
            public string MetricThreshold { get; set; }
            public string MetricValue { get; set; }
            public int Points { get; set; }
            public int PossiblePoints { get; set; }
        }

        public List<ScoreComponent> GetScoreBreakdownComponents()
        {
            List<ScoreComponent> components = [];

            // An incomplete input gives an empty list, because this method relies on the same
            // checks as GetScore.
            if (GetScore() == -1)
            {
                return components;
            }

            // Metrics with zero or negative weight are left out of the breakdown, though GetScore
            // still adds their getters. P0 formatting shows 0.25 as "25%".
            if (weights.UnusedDataModelPercentageWeight > 0)
            {
                components.Add(new ScoreComponent
                {
                    Metric = AnalysisScoreWeightsResources.UnusedDataModelPercentage,
                    MetricThreshold = Formatter.FormatString("{0:P0}", weights.UnusedDataModelPercentageTarget),
                    MetricValue = Formatter.FormatString("{0:P0}", unusedDataModelPercentage),
                    Points = ScoreUnusedDataModelPercentage,
                    PossiblePoints = MaxPoints(weights.UnusedDataModelPercentageWeight)
                });
            }

            if (weights.ErrorFlagCountWeight > 0)
            {
                components.Add(new ScoreComponent
                {
                    Metric = AnalysisScoreWeightsResources.ErrorFlagCount,
                    MetricThreshold = Formatter.FormatString("{0}", weights.ErrorFlagCountMax),
                    MetricValue = Formatter.FormatString("{0}", errorFlagCount),
                    Points = ScoreErrorFlagCount,
                    PossiblePoints = MaxPoints(weights.ErrorFlagCountWeight)
                });
            }

            if (weights.WarningFlagCountWeight > 0)
            {
                components.Add(new ScoreComponent
                {
                    Metric = AnalysisScoreWeightsResources.WarningFlagCount,
                    MetricThreshold = Formatter.FormatString("{0}", weights.WarningFlagCountMax),
                    MetricValue = Formatter.FormatString("{0}", warningFlagCount),
                    Points = ScoreWarningFlagCount,
                    PossiblePoints = MaxPoints(weights.WarningFlagCountWeight)
                });
            }

            if (weights.ExpressionComplexityWeight > 0)
            {
                components.Add(new ScoreComponent
                {
                    Metric = AnalysisScoreWeightsResources.ExpressionComplexity,
                    MetricThreshold = Formatter.FormatString("{0}", weights.ExpressionComplexityTarget),
                    MetricValue = Formatter.FormatString("{0:N1}", _kpi.AverageExpressionComplexityScore),
                    Points = ScoreExpressionComplexity,
                    PossiblePoints = MaxPoints(weights.ExpressionComplexityWeight)
                });
            }

            if (weights.VizMasterMeasureCoverageWeight > 0)
            {
                components.Add(new ScoreComponent
                {
                    Metric = AnalysisScoreWeightsResources.VizMasterMeasureCoverage,
                    MetricThreshold = Formatter.FormatString("{0:P0}", weights.VizMasterMeasureCoverageTarget),
                    MetricValue = Formatter.FormatString("{0:P0}", _kpi.VizMasterMeasureCoverage),
                    Points = ScoreVizMasterMeasureCoverage,
                    PossiblePoints = MaxPoints(weights.VizMasterMeasureCoverageWeight)
                });
            }

            if (weights.VizMasterDimensionCoverageWeight > 0)
            {
                components.Add(new ScoreComponent
                {
                    Metric = AnalysisScoreWeightsResources.VizMasterDimensionCoverage,
                    MetricThreshold = Formatter.FormatString("{0:P0}", weights.VizMasterDimensionCoverageTarget),
                    MetricValue = Formatter.FormatString("{0:P0}", _kpi.VizMasterDimensionCoverage),
                    Points = ScoreVizMasterDimensionCoverage,
                    PossiblePoints = MaxPoints(weights.VizMasterDimensionCoverageWeight)
                });
            }

            return components;
        }

        /// <summary>
        /// Arguments are stored without checks. A null kpi or configuration makes GetScore return
        /// -1, while KpiScope and IsPublishedApp dereference _kpi directly.
        /// </summary>
        public AnalysisScore(KpiViewModel kpi, ProjectConfiguration projectConfig)
        {
            _kpi = kpi;
            _projectConfig = projectConfig;
        }

        private int FlagCountForLevel(ProjectConfiguration projectConfig, AnalysisFlagLevel level)
        {
            // Maps each entry's type to its configured level through projectConfig.GetProperties
            // and sums the counts of matching entries. For example, two Error-level types with 3
            // and 2 flags give 5.
            return _kpi.FlagTypeCounts.Where(x => projectConfig.GetProperties(x.Type).Level == level).Sum(x => x?.Count ?? 0);
        }
        private int MaxPoints(int thisWeight)
        {
            // Delegates to the weights in use, so default weights apply when the project defines
            // none.
            return weights.MaxPoints(thisWeight);
        }
    }
}

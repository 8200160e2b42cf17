/*
 * Holds the weight of each of six analysis score factors, with the caps and targets used beside
 * them, and turns each weight into a share of a 100-point scale. MaxPoints divides one weight by
 * the sum of all six and rounds; TotalPoints adds the six rounded shares.
 */
using System;

namespace Ixlalix.Shared.Configuration;

public class AnalysisScoreWeights
{
    public int UnusedDataModelPercentageWeight { get; set; } = 2;
    /// <summary>
    /// Has no initializer, so it starts at 0 unless configured.
    /// </summary>
    public double UnusedDataModelPercentageTarget { get; set; }
    public int ErrorFlagCountWeight { get; set; } = 5;
    public int ErrorFlagCountMax { get; set; } = 5;
    public int WarningFlagCountWeight { get; set; } = 3;
    public int WarningFlagCountMax { get; set; } = 20;
    public int VizMasterMeasureCoverageWeight { get; set; } = 2;
    public double VizMasterMeasureCoverageTarget { get; set; } = .75;
    public int VizMasterDimensionCoverageWeight { get; set; } = 2;
    public double VizMasterDimensionCoverageTarget { get; set; } = .75;
    public int ExpressionComplexityWeight { get; set; } = 3;
    public int ExpressionComplexityTarget { get; set; } = 5;

    public int WeightRangeMax = 5;
    public int TotalWeight => UnusedDataModelPercentageWeight + ErrorFlagCountWeight + WarningFlagCountWeight + VizMasterMeasureCoverageWeight + VizMasterDimensionCoverageWeight + ExpressionComplexityWeight;
    /// <summary>
    /// With the defaults the weights sum to 17, so weight 5 gives round(29.4) = 29, weight 3 gives
    /// 18 and weight 2 gives 12.
    /// </summary>
    public int MaxPoints(int thisWeight) => (int)(Math.Round((float)thisWeight / TotalWeight * 100));
    /// <summary>
    /// With the defaults this is 12+29+18+12+12+18 = 101, not 100, because each share is rounded on
    /// its own.
    /// </summary>
    public int TotalPoints => MaxPoints(UnusedDataModelPercentageWeight) + MaxPoints(ErrorFlagCountWeight) + MaxPoints(WarningFlagCountWeight) + MaxPoints(VizMasterMeasureCoverageWeight) + MaxPoints(VizMasterDimensionCoverageWeight) + MaxPoints(ExpressionComplexityWeight);
}

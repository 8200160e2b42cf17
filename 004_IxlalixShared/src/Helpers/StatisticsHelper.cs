/*
 * Computes a fractile of integer samples by linear interpolation between neighbouring sorted
 * values.
 */
namespace Ixlalix.Shared.Helpers;

public static class StatisticsHelper
{
    public static double ComputeFractile(long[] values, double fractile)
    {
        if (values is null || values.Length == 0)
            throw new ArgumentException("Values cannot be null or empty.");

        if (fractile < 0 || fractile > 1)
            throw new ArgumentOutOfRangeException(nameof(fractile), "Fractile must be between 0 and 1.");

        long[] sorted = [.. values.OrderBy(v => v)];
        // For example, [40,10,30,20] at 0.5 sorts to 10,20,30,40 with position 1.5, giving
        // 20*0.5+30*0.5=25; at 1 the position is 3, giving 40.
        double position = (sorted.Length - 1) * fractile;
        int lower = (int)Math.Floor(position);
        int upper = (int)Math.Ceiling(position);

        if (lower == upper)
            return sorted[lower];

        double weight = position - lower;
        return sorted[lower] * (1 - weight) + sorted[upper] * weight;
    }
}

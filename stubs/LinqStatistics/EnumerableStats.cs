// Replacement for LinqStatistics: Median of a sequence of ints (the member the UI calls), by MathNet.Numerics.
using MathNet.Numerics.Statistics;

namespace LinqStatistics
{
    public static partial class EnumerableStats
    {
        /// <summary>Median of the values; throws on an empty sequence, as LinqStatistics does.</summary>
        public static double Median(this IEnumerable<int> source)
        {
            var values = source.Select(x => (double)x).ToArray();
            if (values.Length == 0) throw new InvalidOperationException("Sequence contains no elements");
            return values.Median();
        }
    }
}

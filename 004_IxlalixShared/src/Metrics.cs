/*
 * Size constants for byte conversions.
 */
namespace Ixlalix.Shared
{
    public static class Metrics
    {
        /// <summary>
        /// Equals 1024 × 1024, so dividing a byte count by it gives binary megabytes.
        /// </summary>
        public const int BytesInMegabyte = 1048576;
    }
}

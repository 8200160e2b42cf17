// Holder of the strings that the obfuscator hid (lookups l.cu(id)). Nothing is decoded: each lookup
// returns its key as text.
namespace Dorretor
{
    internal static class l
    {
        public static string cu(int id) => id.ToString();
    }
}

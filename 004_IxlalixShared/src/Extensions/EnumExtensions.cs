/*
 * Tests whether an enum value equals any of the values listed after it.
 */
using System;

namespace Ixlalix.Shared.Extensions
{
    public static class EnumExtensions
    {
        public static bool IsOneOf<T>(this T enumeration, params T[] enums) where T : Enum
            => enums.Contains(enumeration);
    }
}

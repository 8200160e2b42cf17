/*
 * Independent static helpers for strings, numbers, reflection, enums, JSON, gzip, hashing, version
 * comparison and memory trimming. A few build on each other: IsTextNumeric uses ParseTextToNumber,
 * UnQuoteName picks UnQuote or UnBracket, and GetFingerPrint hashes through
 * GetDeterministicHashCode. The version checks normalise through CleanVersion, and CompactMemory
 * calls the imported SetProcessWorkingSetSize. The only shared state is the two static JSON option
 * objects, reused by every serialize and deserialize call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using static System.Math;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using ByteSizeLib;

namespace Ixlalix.Shared.Helpers
{
    public static class Util
    {
        /// <summary>
        /// Windows-only import; CompactMemory calls it only on Windows NT, and -1 for both sizes
        /// asks Windows to trim the working set as far as it can.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool SetProcessWorkingSetSize(IntPtr proc, int min, int max);

        public static string CleanString(string strIn)
        {
            try
            {
                // Removes every character that is not a letter, digit, underscore, '.', '@' or
                // '-', so "a b!c.d" becomes "abc.d"; a match running over ten seconds returns an
                // empty string.
                return Regex.Replace(strIn, @"[^\w\.@-]", "", RegexOptions.None, TimeSpan.FromSeconds(10));
            }
            catch (RegexMatchTimeoutException)
            {
                return String.Empty;
            }
        }

        public static string GetExceptionMessages(Exception ex)
        {
            // Collects messages from the outer exception down to the innermost one, one per line,
            // e.g. "Load failed\nFile missing".
            string message = ex.Message;
            while (ex.InnerException != null)
            {
                message += "\n" + ex.InnerException.Message;
                ex = ex.InnerException;
            }
            return message;
        }

        public static bool IsBetween<T>(T number, T min, T max, bool allowEqual = true) where T : IComparable
        {
            return allowEqual ? number.CompareTo(min) >= 0 && number.CompareTo(max) <= 0 : number.CompareTo(min) > 0 && number.CompareTo(max) < 0;
        }

        public static void MakeBetween(ref int val, int min, int max)
        {
            // Clamps val into [min, max]; the max check runs second, so if min exceeds max the
            // result is max.
            if (val < min)
            {
                val = min;
            }
            if (val > max)
            {
                val = max;
            }
        }

        public static List<string> GetDuplicateStrings(IEnumerable<string> list, bool ignoreCase = false)
        {
            if (ignoreCase)
            {
                // GroupBy keeps first-appearance order and First() returns the first spelling
                // seen, so ["Ab", "ab", "x"] with ignoreCase yields ["Ab"], once however often it
                // repeats.
                return list.GroupBy(str => str.ToLower()).Where(g => g.Count() > 1).Select(g => g.First()).ToList();
            }
            return list.GroupBy(str => str).Where(g => g.Count() > 1).Select(g => g.First()).ToList();
        }

        public static void SetPropertyValue(object obj, string propertyName, object value)
        {
            // The name may match either a field or a property; InvokeMember throws if no member
            // has that name.
            obj.GetType().InvokeMember(propertyName, BindingFlags.SetField | BindingFlags.SetProperty, null, obj, new object[] { value });
        }

        public static string GetEnumDescription(Enum value)
        {
            // Reads the Description attribute on the enum member's field; a member without one
            // falls back to its name, so an undecorated Red returns "Red".
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        public static string[] GetEnumDescriptions<T>()
        {
            Array enumValues = Enum.GetValues(typeof(T));
            string[] descriptions = new string[enumValues.Length];
            for (int i = 0; i <= enumValues.Length - 1; i++)
            {
                descriptions[i] = GetEnumDescription((Enum)enumValues.GetValue(i));
            }
            return descriptions;
        }

        public static bool IsListNullOrEmpty(IList list)
        {
            return list == null || list.Count == 0;
        }

        public static bool AreSetsEqual<T>(IEnumerable<T> set1, IEnumerable<T> set2)
        {
            // Both sequences are sorted with the default comparer first, so order is ignored but
            // counts matter: [2, 1] equals [1, 2], while [1, 1, 2] differs from [1, 2].
            return set1.OrderBy(t => t).SequenceEqual(set2.OrderBy(t => t));
        }

        public static bool IsOneOf(this object value, params object[] choices)
        {
            bool result = false;
            foreach (object choice in choices)
            {
                // Two nulls match; otherwise Equals decides, so a boxed int 1 does not match a
                // boxed long 1L.
                if (value == null && choice == null)
                {
                    result = true;
                    break;
                }

                if (value != null && value.Equals(choice))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public static string EmptyStringToNull(this string str)
        {
            return str == String.Empty ? null : str;
        }

        public static string NullToEmptyString(string str)
        {
            return str ?? String.Empty;
        }

        public static string InQuotes(string str)
        {
            return "'" + str + "'";
        }

        public static string UnQuote(string str)
        {
            // Leading and trailing quotes are stripped independently and may differ in kind, so
            // 'abc" becomes abc, and a lone quote becomes empty.
            if (str.StartsWith("'") || str.StartsWith("\""))
            {
                str = str.Substring(1);
            }
            if (str.EndsWith("'") || str.EndsWith("\""))
            {
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }

        public static string InDoubleQuotes(this string str)
        {
            return "\"" + str + "\"";
        }

        public static string InBrackets(string str)
        {
            return "[" + str + "]";
        }

        public static string UnBracket(string str)
        {
            if (str.StartsWith("["))
            {
                str = str.Substring(1);
            }
            if (str.EndsWith("]"))
            {
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }

        public static string UnQuoteName(string str)
        {
            // Only the first character selects the rule, so input such as abc' is returned
            // unchanged.
            if (str.StartsWith("'") || str.StartsWith("\""))
            {
                return UnQuote(str);
            }
            if (str.StartsWith("["))
            {
                return UnBracket(str);
            }
            return str;
        }

        public static bool IsWholeNumber(decimal dec)
        {
            return dec == Truncate(dec);
        }

        public static bool IsTextNumeric(string text)
        {
            return ParseTextToNumber(text).HasValue;
        }

        public static decimal? ParseTextToNumber(string text)
        {
            // Invariant culture with a sign, a decimal point and thousands separators only:
            // "-1,234.5" parses to -1234.5, while "1e3" or text with surrounding spaces gives
            // null.
            return decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out decimal result) ? result : null;
        }

        public static int CountDecimalPlaces(double value)
        {
            double integerPart = Truncate(value);
            // Every double of magnitude 2^52 or more is whole, so the conversion to decimal is
            // only reached for values well inside decimal's range.
            return integerPart == value ? 0 : CountDecimalPlaces((decimal)value);
        }

        public static int CountDecimalPlaces(decimal value)
        {
            decimal integerPart = Truncate(value);
            // Counts the characters after "0." in the fractional part: 2.75 leaves 0.75, whose
            // text has length 4, giving 2; trailing zeros held in the scale, as in 2.50m, are
            // counted too.
            return integerPart == value ? 0 : (value - integerPart).ToString(CultureInfo.InvariantCulture).Length - 2;
        }

        public static string AbbreviateWithEllipsis(this string str, int maxLength)
        {
            // Keeps maxLength characters and then adds "...", so "abcdef" with 3 becomes "abc..."
            // (six characters); the right-hand variant below gives "...def".
            return str != null && str.Length > maxLength ? str.Substring(0, maxLength) + "..." : str;
        }

        public static string AbbreviateWithEllipsisRight(string str, int maxLength)
        {
            return str != null && str.Length > maxLength ? "..." + str[(str.Length - maxLength)..] : str;
        }

        public static object InvokeInstanceMethod(object obj, string method, object[] args = null)
        {
            // Only public instance methods are found; a null args array means a call with no
            // parameters.
            return obj.GetType().InvokeMember(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, obj, args);
        }

        /// <summary>
        /// Appends the text of a log file to result; a ".gz" file is decompressed first. The file
        /// may still be open for writing by the logger.
        /// </summary>
        public static void UnzipFile(string filePath, ref string result)
        {
            // The extension test ignores case, so ".GZ" is decompressed too; any other file goes
            // through the same reader as plain text.
            using var file = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            using Stream stream = Path.GetExtension(filePath).Equals(".gz", StringComparison.OrdinalIgnoreCase)
                ? new System.IO.Compression.GZipStream(file, System.IO.Compression.CompressionMode.Decompress)
                : file;
            using var reader = new StreamReader(stream);
            result += reader.ReadToEnd();
        }

        public static string GetEmbeddedResourceString(this Assembly assembly, string resourceName)
        {
            // Reads the whole named manifest resource as text, using StreamReader's UTF-8 default
            // with byte-order-mark detection.
            using (Stream resourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                using (StreamReader reader = new StreamReader(resourceStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public static byte[] GetEmbeddedResourceBytes(Assembly assembly, string resourceName)
        {
            using (Stream resourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                using (BinaryReader reader = new BinaryReader(resourceStream))
                {
                    return reader.ReadBytes((int)resourceStream.Length);
                }
            }
        }

        public static string FormatUtcOffset(DateTime? dt = null)
        {
            if (!dt.HasValue)
            {
                // An omitted date means the current local time, which matters because the offset
                // changes with daylight saving.
                dt = DateTime.Now;
            }

            TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(dt.Value);
            // "hh\:mm" writes the absolute hours and minutes without a sign, so the sign is added
            // by hand: -5 hours gives "UTC -05:00" and zero gives "UTC +00:00".
            return "UTC " + (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString("hh\\:mm");
        }

        public static string GetWebString(string url)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            using (WebClient client = new WebClient())
            {
                return client.DownloadString(url);
            }
        }

        public static string JoinStringList(IEnumerable<string> list, string separator = ", ")
        {
            return list == null ? "" : string.Join(separator, list);
        }

        public static bool AreStringsEqualCaseInsensitive(string str1, string str2)
        {
            return string.Compare(str1, str2, ignoreCase: true) == 0;
        }

        public static bool StringContainsCaseInsensitive(string str1, string str2)
        {
            return str1.IndexOf(str2, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        public static object GetPropertyValue(object obj, string propertyName)
        {
            return obj.GetType().InvokeMember(propertyName, BindingFlags.GetField | BindingFlags.GetProperty, null, obj, null);
        }

        public static T GetPropertyValue<T>(object obj, string propertyName)
        {
            return (T)obj.GetType().InvokeMember(propertyName, BindingFlags.GetField | BindingFlags.GetProperty, null, obj, null);
        }

        public static List<KeyValuePair<string, string>> AsProperties(object obj)
        {
            return AsProperties(obj, null);
        }

        public static List<KeyValuePair<string, string>> AsProperties(object obj, string groupFilter)
        {
            KeyValuePair<string, string> Pair(string name, string value) => new(name, value);
            // With no filter every group passes; with a filter, a property without a group name
            // never matches, since the split entries are never null.
            bool HasGroup(string[] groups, string groupname) => groups == null || Array.Exists(groups, t => t == groupname);

            string[] groupFilterArray = null;
            if (groupFilter != null)
            {
                // Splits on spaces and commas and drops empty entries, so "Main, Extra" becomes
                // ["Main", "Extra"].
                groupFilterArray = groupFilter.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            }

            List<KeyValuePair<string, string>> result = [];

            foreach (PropertyInfo propertyInfo in obj.GetType().GetProperties())
            {
                // Only public properties are read; DisplayFormatExtAttribute is found here too,
                // because it derives from DisplayFormatAttribute.
                DisplayAttribute displayAttribute = propertyInfo.GetCustomAttributes<DisplayAttribute>().FirstOrDefault();
                DisplayFormatAttribute formatAttribute = propertyInfo.GetCustomAttributes<DisplayFormatAttribute>().FirstOrDefault();

                if (displayAttribute != null && displayAttribute.GetAutoGenerateField() == false)
                {
                    continue;
                }

                if (HasGroup(groupFilterArray, displayAttribute?.GetGroupName()))
                {
                    string name = displayAttribute?.GetName() ?? propertyInfo.Name;
                    // A DataFormatString such as "N2" is wrapped into "{0:N2}"; with a format a
                    // null value yields "", without one it yields null.
                    string value = formatAttribute?.DataFormatString != null ? string.Format("{0:" + formatAttribute.DataFormatString + "}", propertyInfo.GetValue(obj)) : propertyInfo.GetValue(obj)?.ToString();
                    result.Add(Pair(name, value));
                }
            }

            return result;
        }

        public static TDestination CopyProperties<TSource, TDestination>(TSource source, TDestination destination) where TSource : class where TDestination : class
        {
            // Properties come from the compile-time types TSource and TDestination, not from the
            // objects' runtime types.
            PropertyInfo[] sourceProperties = typeof(TSource).GetProperties();
            PropertyInfo[] destinationProperties = typeof(TDestination).GetProperties();

            foreach (PropertyInfo sourceProperty in sourceProperties)
            {
                // A property is written only when the name and exact type match and it has a
                // setter; other properties keep their values.
                PropertyInfo destinationProperty = destinationProperties.FirstOrDefault(p => p.Name == sourceProperty.Name && p.PropertyType == sourceProperty.PropertyType && p.CanWrite);

                if (destinationProperty != null)
                {
                    object value = sourceProperty.GetValue(source);
                    destinationProperty.SetValue(destination, value);
                }
            }
            return destination;
        }

        public static bool IsBase64String(string str)
        {
            str = str.Trim();
            // After trimming, requires a length divisible by four and only Base64 alphabet
            // characters, with '=' padding only at the end; an empty or all-whitespace string
            // passes.
            return str.Length % 4 == 0 && Regex.IsMatch(str, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None, TimeSpan.FromSeconds(10));
        }

        public static string[] TakeFirstLines(string str, int n)
        {
            // Splits only on "\r\n", so text with bare "\n" comes back as one line; null or empty
            // gives an empty array.
            return string.IsNullOrEmpty(str) ? [] : str.Split(new[] { "\r\n" }, StringSplitOptions.None).Take(n).ToArray();
        }

        public static object Choose(int index, params object[] choices)
        {
            return choices[index];
        }

        public static T Choose<T>(int index, params T[] choices)
        {
            return choices[index];
        }

        public static string ToSiString(double value, string pattern = "#,###")
        {
            // Hands the value to ByteSizeLib as a byte count and formats it with the given number
            // pattern.
            return new ByteSize(value).ToString(pattern);
        }

        public static string SubField(string str, string delim = ",", int index = 0)
        {
            // "a,b,c" with index 1 gives "b"; with index 5, or with null input, the result is
            // null.
            if (str == null)
            {
                return null;
            }
            string[] parts = str.Split(delim);
            return parts.Length > index ? parts[index] : null;
        }

        /// <summary>
        /// Indented output, members holding their type's default value (null, 0, false) omitted,
        /// and NaN or Infinity written as strings.
        /// </summary>
        private static readonly JsonSerializerOptions _serializeOptions = new JsonSerializerOptions
        {
            WriteIndented = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
        };
        /// <summary>
        /// Property names match regardless of case, and quoted "NaN" or "Infinity" are accepted for
        /// floating-point members.
        /// </summary>
        private static readonly JsonSerializerOptions _deserializeOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };

        public static string SerializeJson(object obj) => JsonSerializer.Serialize(obj, _serializeOptions);

        public static T DeserializeJson<T>(this string data) => data == null ? default : JsonSerializer.Deserialize<T>(data, _deserializeOptions);

        public static byte[] CompressString(string str)
        {
            using (MemoryStream msInput = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            using (MemoryStream msOutput = new MemoryStream())
            using (GZipStream zip = new GZipStream(msOutput, CompressionMode.Compress))
            {
                msInput.CopyTo(zip);
                // Closing the gzip stream before ToArray flushes the final block and trailer;
                // reading earlier would give truncated data, and ToArray still works on a closed
                // MemoryStream.
                zip.Close();
                return msOutput.ToArray();
            }
        }

        public static string DecompressString(byte[] bytes)
        {
            using (MemoryStream msInput = new MemoryStream(bytes))
            using (MemoryStream msOutput = new MemoryStream())
            using (GZipStream zip = new GZipStream(msInput, CompressionMode.Decompress))
            {
                zip.CopyTo(msOutput);
                return Encoding.UTF8.GetString(msOutput.ToArray());
            }
        }

        /// <summary>
        /// Unlike string.GetHashCode, which is randomized per process on .NET Core, this returns
        /// the same value for the same string in every run, so results can be stored and compared
        /// across processes.
        /// </summary>
        public static int GetDeterministicHashCode(string str)
        {
            unchecked
            {
                int hash1 = (5381 << 16) + 5381;
                int hash2 = hash1;

                // Characters alternate between two running hashes, even positions into hash1 and
                // odd ones into hash2. Each step multiplies by 33 (shift by five plus itself) and
                // XORs in the character. A one-character string leaves hash2 at its seed.
                for (int i = 0; i < str.Length; i += 2)
                {
                    hash1 = ((hash1 << 5) + hash1) ^ str[i];
                    if (i == str.Length - 1)
                        break;

                    hash2 = ((hash2 << 5) + hash2) ^ str[i + 1];
                }

                return hash1 + hash2 * 1566083941;
            }
        }

        public static int GetFingerPrint(object o1, object o2 = null, object o3 = null, object o4 = null, object o5 = null, object o6 = null, object o7 = null, object o8 = null)
        {
            // Null arguments interpolate as empty text, so GetFingerPrint(1) hashes "1" followed
            // by seven underscores.
            return GetDeterministicHashCode($"{o1}_{o2}_{o3}_{o4}_{o5}_{o6}_{o7}_{o8}");
        }

        public static string UppercaseFirst(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                // Null or empty input returns an empty string, not null; only the first character
                // changes, using the current culture.
                return string.Empty;
            }
            char[] a = s.ToCharArray();
            a[0] = char.ToUpper(a[0]);
            return new string(a);
        }

        public static string FirstValue(params string[] strings)
        {
            // Returns the first argument that is not null, empty or whitespace, e.g. (null, " ",
            // "x") gives "x"; null when none qualifies.
            return strings.FirstOrDefault(s => !string.IsNullOrWhiteSpace(s));
        }

        public static void CompactMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The platform check keeps the Windows import from being called on other systems.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        public static bool IsVersionBefore(string version1, string version2)
        {
            // Both inputs pass through CleanVersion and their components compare numerically:
            // "v1.9" is before "1.10" because 9 is less than 10.
            return new Version(CleanVersion(version1)).CompareTo(new Version(CleanVersion(version2))) < 0;
        }

        public static bool IsVersionAtLeast(string version1, string version2)
        {
            return new Version(CleanVersion(version1)).CompareTo(new Version(CleanVersion(version2))) >= 0;
        }

        private static string CleanVersion(string version)
        {
            // Keeps only digits and dots, so "v1.2.3" becomes "1.2.3"; null or empty becomes
            // "0.0.0".
            return string.Concat(string.IsNullOrEmpty(version) ? "0.0.0" : version.Where(c => char.IsNumber(c) || c == '.'));
        }
    }
}

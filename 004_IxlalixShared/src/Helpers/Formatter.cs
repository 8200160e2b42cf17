/*
 * Formats byte counts, numbers, dates, booleans and model properties as display strings, mostly by
 * wrapping string.Format, DateTime parsing or ByteSizeLib.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Ixlalix.Shared.Helpers;

public static class Formatter {
    public static string ToMBString(this long value, string format = "") {
        var byteSize = ByteSizeLib.ByteSize.FromBytes(value);
        // A non-empty format is put before the unit, so 0.00 becomes 0.00 MiB.
        return byteSize.ToString(string.IsNullOrEmpty(format) ? "MiB" : format + " MiB");
    }
    public static string ToBytesString(long value, string format = "") {
        return ByteSizeLib.ByteSize.FromBytes(value).ToString(format, null, true);
    }

    public static string ToString(long value, string? format = null) {
        return FormatString(format ?? "{0:N0}", value);
    }

    public static string FormatBoolean(bool value) {
        return $"<div class='format-{value.ToString().ToLower()}'>{value.ToString().ToLower()}</div>";
    }

    public static string ToDateString(string value, string? format = null) {
        if (string.IsNullOrEmpty(value)) return string.Empty;
        // Unparsable input is returned as given; parsed dates default to year-month-day with
        // 24-hour time.
        if (DateTime.TryParse(value, out DateTime parsedDate)) {
            if (!string.IsNullOrEmpty(format)) {
                return parsedDate.ToString(format);
            }
            return parsedDate.ToString("yyyy-MM-dd HH:mm:ss");
        }
        return value;
    }
    public static string FormatString(string format, params object[] args) {
        try {
            return string.Format(format, args);
        } catch (Exception ex) {
            return format + ": " + ex.Message;
        }
    }

    public static string FormatProperty(object model, string propertyName) {
        var prop = model.GetType().GetProperty(propertyName);
        if (prop == null) {
            return "";
        }
        var value = prop.GetValue(model);
        if (value == null) {
            return "";
        }
        var format = prop.GetCustomAttribute<DisplayFormatAttribute>()?.DataFormatString;
        if (format != null) {
            // DataFormatString is placed after the colon of a single placeholder, so a value of N2
            // gives {0:N2}.
            return string.Format("{0:" + format + "}", value);
        }
        return value.ToString() ?? "";
    }
}

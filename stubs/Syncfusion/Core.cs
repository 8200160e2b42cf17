// Stand-in for Syncfusion (Syncfusion.Blazor core, Syncfusion.Blazor.Data, Syncfusion.Licensing) written from the product's usages.
// The components render plain HTML; only the members the product uses exist.
using System.Collections;
using System.Globalization;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace Syncfusion.Blazor
{
    public enum Operator { None = 0, Equal = 1, NotEqual = 2, StartsWith = 3, EndsWith = 4, Contains = 5, LessThan = 6, LessThanOrEqual = 7, GreaterThan = 8, GreaterThanOrEqual = 9, IsEmpty = 10, IsNotEmpty = 11, IsNull = 12, NotNull = 13 }

    public enum AnimationEffect { None = 0, FadeIn = 1, FadeOut = 2, SlideLeftIn = 3, SlideRightIn = 4 }

    public interface ISyncfusionStringLocalizer
    {
        string GetText(string key);
        System.Resources.ResourceManager ResourceManager { get; }
    }

    /// <summary>
    /// AddSyncfusionBlazor here leaves the collection unchanged and ignores configure, while the
    /// Syncfusion method registers the services its components need.
    /// </summary>
    public static class SyncfusionBlazorServiceExtensions
    {
        /// <summary>Nothing to register for the stand-in components.</summary>
        public static IServiceCollection AddSyncfusionBlazor(this IServiceCollection services, Action<object>? configure = null) => services;
    }

    /// <summary>
    /// Base of every stand-in component: sets parameters by name (case-insensitive) and converts values
    /// given in another shape (text for a number or flag, a delegate for a callback); names it has no
    /// property for are kept in <see cref="Unmatched"/> and not rendered.
    /// </summary>
    public abstract class SfBaseComponent : ComponentBase
    {
        [Parameter] public RenderFragment? ChildContent { get; set; }
        [Parameter] public string? CssClass { get; set; }

        public Dictionary<string, object?> Unmatched { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A parameter with no matching property, or one whose value cannot be converted, goes into
        /// Unmatched here, while a standard Blazor ComponentBase throws for a parameter it cannot
        /// set. Text and delegates are converted to the property type before being set.
        /// </summary>
        public override Task SetParametersAsync(ParameterView parameters)
        {
            foreach (var p in parameters) SfUtil.SetParameter(this, p.Name, p.Value);
            return base.SetParametersAsync(ParameterView.Empty);
        }

        internal void Refresh() => InvokeAsync(StateHasChanged);
    }

    internal static class SfUtil
    {
        static readonly Dictionary<(Type, string), PropertyInfo?> Props = new();

        public static void SetParameter(SfBaseComponent target, string name, object? value)
        {
            var type = target.GetType();
            PropertyInfo? prop;
            lock (Props)
            {
                if (!Props.TryGetValue((type, name), out prop))
                {
                    prop = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                        .Where(x => x.CanWrite && (x.IsDefined(typeof(ParameterAttribute), true) || x.IsDefined(typeof(CascadingParameterAttribute), true)))
                        .OrderByDescending(x => x.Name == name)
                        .FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                    Props[(type, name)] = prop;
                }
            }
            if (prop != null && TryConvert(value, prop.PropertyType, out var converted)) prop.SetValue(target, converted);
            else target.Unmatched[name] = value;
        }

        public static bool TryConvert(object? value, Type type, out object? result)
        {
            result = value;
            if (value == null || type.IsInstanceOfType(value)) return true;
            var t = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (value is MulticastDelegate d && (t == typeof(EventCallback) || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(EventCallback<>))))
                {
                    result = Activator.CreateInstance(t, new object?[] { null, d });
                    return true;
                }
                if (t.IsEnum)
                {
                    result = value is string s ? Enum.Parse(t, s, true) : Enum.ToObject(t, value);
                    return true;
                }
                if (t == typeof(string)) { result = Convert.ToString(value, CultureInfo.InvariantCulture); return true; }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(t))
                {
                    var text = value as string;
                    if (text != null && t != typeof(bool)) text = text.Trim().TrimEnd('%').Replace("px", "");
                    result = Convert.ChangeType(text ?? value, t, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception) { }
            result = null;
            return false;
        }

        /// <summary>Value of a (dotted) property path of a row; null when a part is missing.</summary>
        public static object? GetValue(object? row, string? field)
        {
            if (row == null || string.IsNullOrEmpty(field)) return null;
            foreach (var part in field.Split('.'))
            {
                if (row == null) return null;
                if (row is IDictionary dict) { row = dict.Contains(part) ? dict[part] : null; continue; }
                var p = row.GetType().GetProperty(part, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                row = p?.GetValue(row);
            }
            return row;
        }

        public static string Format(object? value, string? format)
        {
            if (value == null) return string.Empty;
            if (!string.IsNullOrEmpty(format) && value is IFormattable f) return f.ToString(format, CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
        }

        /// <summary>Width attribute value: numbers become pixels.</summary>
        public static string? Size(object? size) => size switch
        {
            null => null,
            string s when s.Length == 0 => null,
            string s when double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _) => s + "px",
            string s => s,
            IConvertible c => Convert.ToString(c, CultureInfo.InvariantCulture) + "px",
            _ => size.ToString(),
        };

        public static bool Compare(object? cell, Operator op, object? value)
        {
            var a = Convert.ToString(cell, CultureInfo.CurrentCulture) ?? string.Empty;
            var b = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            int Cmp()
            {
                if (double.TryParse(a, out var x) && double.TryParse(b, out var y)) return x.CompareTo(y);
                return string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
            }
            return op switch
            {
                Operator.NotEqual => !a.Equals(b, StringComparison.CurrentCultureIgnoreCase),
                Operator.StartsWith => a.StartsWith(b, StringComparison.CurrentCultureIgnoreCase),
                Operator.EndsWith => a.EndsWith(b, StringComparison.CurrentCultureIgnoreCase),
                Operator.Contains => a.Contains(b, StringComparison.CurrentCultureIgnoreCase),
                Operator.LessThan => Cmp() < 0,
                Operator.LessThanOrEqual => Cmp() <= 0,
                Operator.GreaterThan => Cmp() > 0,
                Operator.GreaterThanOrEqual => Cmp() >= 0,
                Operator.IsEmpty or Operator.IsNull => a.Length == 0,
                Operator.IsNotEmpty or Operator.NotNull => a.Length > 0,
                _ => a.Equals(b, StringComparison.CurrentCultureIgnoreCase),
            };
        }

        /// <summary>"Starts With", "equal", "contains" ... as an operator.</summary>
        public static Operator ParseOperator(string? text)
        {
            var t = (text ?? string.Empty).Replace(" ", "").ToLowerInvariant();
            if (t == "equals") return Operator.Equal;
            if (t == "notequals") return Operator.NotEqual;
            return Enum.TryParse<Operator>(t, true, out var op) ? op : Operator.Equal;
        }
    }
}

namespace Syncfusion.Blazor.Data
{
    public class Group<T>
    {
        public object? Key { get; set; }
        public string? Field { get; set; }
        public int Count { get; set; }
        public IEnumerable Items { get; set; } = Array.Empty<object>();
    }
}

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>The stand-in needs no licence key: this does nothing.</summary>
        public static void RegisterLicense(string licenseKey) { }
    }
}

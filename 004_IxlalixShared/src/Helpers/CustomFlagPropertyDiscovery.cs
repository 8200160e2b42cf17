using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Ixlalix.Shared.Helpers
{
    /// <summary>
    /// Lists the properties marked with FlagRulePropertyAttribute on a fixed set of meta types, so
    /// custom rules know what they can test.
    /// </summary>
    public static class CustomFlagPropertyDiscovery
    {
        /// <summary>
        /// Perform a once-only discovery of all properties annotated with <see cref="FlagRulePropertyAttribute"/>
        /// across the target MetaTypes. Results are cached for the lifetime of the application.
        /// </summary>
        private static readonly Lazy<List<FlagRulePropertyInfo>> _cachedProperties = new(DiscoverAll);

        /// <summary>
        /// Returns all discovered properties.
        /// </summary>
        public static List<FlagRulePropertyInfo> GetAllProperties() => _cachedProperties.Value;

        /// <summary>
        /// Returns discovered properties filtered to a specific MetaType name.
        /// </summary>
        public static List<FlagRulePropertyInfo> GetPropertiesForType(string metaTypeName)
            => [.. _cachedProperties.Value.Where(p => p.MetaTypeName == metaTypeName)];

        /// <summary>
        /// Returns the distinct list of MetaType names that have discoverable properties.
        /// </summary>
        public static List<string> GetAvailableMetaTypes()
            => [.. _cachedProperties.Value
                   .Select(p => p.MetaTypeName)
                   .Distinct()
                   .OrderBy(x => x)];

        /// <summary>
        /// Returns the Type for a given MetaType name by searching the target assembly.
        /// Returns null if not found.
        /// </summary>
        public static Type GetMetaType(string metaTypeName)
            => TargetMetaTypes.FirstOrDefault(t => t.Name == metaTypeName);

        // ---- Internal ----

        private static readonly Type[] TargetMetaTypes =
        [
            typeof(AppInfoMeta),
            typeof(BookmarkMeta),
            typeof(FieldMeta),
            typeof(LineageMeta),
            typeof(MasterDimensionMeta),
            typeof(MasterMeasureMeta),
            typeof(ScriptMeta),
            typeof(SheetMeta),
            typeof(TableFieldMeta),
            typeof(TableMeta),
            typeof(VariableMeta),
            typeof(VizObjectMeta)
        ];

        /// <summary>
        /// Only public instance properties are scanned. Results are sorted by meta type name, then
        /// by display name.
        /// </summary>
        private static List<FlagRulePropertyInfo> DiscoverAll()
        {
            List<FlagRulePropertyInfo> results = [];

            foreach (Type metaType in TargetMetaTypes)
            {
                foreach (PropertyInfo prop in metaType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    FlagRulePropertyAttribute attr = prop.GetCustomAttribute<FlagRulePropertyAttribute>();
                    if (attr == null)
                    {
                        continue;
                    }

                    string friendlyType = GetFriendlyTypeName(prop.PropertyType);

                    results.Add(new FlagRulePropertyInfo
                    {
                        MetaTypeName = metaType.Name,
                        PropertyName = prop.Name,
                        PropertyTypeName = friendlyType,
                        DisplayName = attr.GlobalName ?? attr.DisplayName ?? prop.Name,
                        IsGlobal = attr.GlobalName != null
                    });
                }
            }

            return [.. results
                .OrderBy(x => x.MetaTypeName)
                .ThenBy(x => x.DisplayName)];
        }

        /// <summary>
        /// Gives stable type labels for rule editors: a nullable type gets a "?" suffix, e.g. int?
        /// becomes "Int32?", and an enum becomes "Enum:" plus its name. Other types use their plain
        /// name, so generics keep their arity suffix.
        /// </summary>
        private static string GetFriendlyTypeName(Type type)
        {
            Type underlyingType = Nullable.GetUnderlyingType(type);
            if (underlyingType != null)
            {
                return GetFriendlyTypeName(underlyingType) + "?";
            }

            if (type == typeof(string))
            {
                return "String";
            }

            if (type == typeof(bool))
            {
                return "Boolean";
            }

            if (type == typeof(int))
            {
                return "Int32";
            }

            if (type == typeof(long))
            {
                return "Int64";
            }

            if (type == typeof(double))
            {
                return "Double";
            }

            if (type == typeof(decimal))
            {
                return "Decimal";
            }

            if (type == typeof(float))
            {
                return "Single";
            }

            if (type.IsEnum)
            {
                return "Enum:" + type.Name;
            }

            return type.Name;
        }
    }

    /// <summary>
    /// Describes a single discoverable property that can be used as an analysis flag condition.
    /// </summary>
    public class FlagRulePropertyInfo
    {
        public string MetaTypeName { get; set; }
        public string PropertyName { get; set; }
        public string PropertyTypeName { get; set; }
        public string DisplayName { get; set; }
        public bool IsGlobal { get; set; }
    }
}

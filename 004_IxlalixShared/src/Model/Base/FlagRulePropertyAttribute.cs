/*
 * Marks a property for flag rules, with a display name that is null when omitted and an optional
 * global name set by name.
 */
using System;

namespace Ixlalix.Shared.Model.Base
{
    [AttributeUsage(AttributeTargets.Property)]
    public class FlagRulePropertyAttribute : Attribute
    {
        public string DisplayName { get; }
        public string? GlobalName { get; set; }

        public FlagRulePropertyAttribute(string displayName = null)
        {
            DisplayName = displayName;
        }
    }
}

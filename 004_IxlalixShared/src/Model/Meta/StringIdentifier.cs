/*
 * Pairs a string value with the meta object it came from. Both are set by the constructor and stay
 * writable afterwards.
 */
using Ixlalix.Shared.Model.Base;

#nullable enable

namespace Ixlalix.Shared.Model.Meta
{
    public class StringIdentifier
    {
        public string Value { get; set; }
        public IMetaBase MetaObject { get; set; }

        public StringIdentifier(string value, IMetaBase obj)
        {
            Value = value;
            MetaObject = obj;
        }
    }
}

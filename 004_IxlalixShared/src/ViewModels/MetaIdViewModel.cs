using Ixlalix.Shared.Model.Base;
using System.Diagnostics.CodeAnalysis;

namespace Ixlalix.Shared.ViewModels;

/// <summary>
/// Value identity of a meta item: two instances are equal when Type and Id match.
/// </summary>
public class MetaIdViewModel : IEquatable<MetaIdViewModel>
{
    public string Type { get; set; }
    public int Id { get; set; }
    public override bool Equals(object? obj)
    {

        // Requires the exact same runtime type, so a derived instance never equals a base one.
        if (obj is null || !GetType().Equals(obj.GetType()))
        {
            return false;
        }
        MetaIdViewModel input = (MetaIdViewModel)obj;
        return input.Type == Type
            && input.Id == Id;
    }
    public bool Equals([AllowNull] MetaIdViewModel other) => Equals((object?)other);
    /// <summary>
    /// Compares against a MetaId, which is not this type, so a non-null left side never reports
    /// equal under the exact-type check.
    /// </summary>
    public static bool operator ==(MetaIdViewModel? lhs, MetaId? rhs) => lhs is null ? rhs is null : lhs.Equals(rhs);
    public static bool operator !=(MetaIdViewModel lhs, MetaId rhs) => !(lhs == rhs);
    public override int GetHashCode() => (Type, Id).GetHashCode();
    
}

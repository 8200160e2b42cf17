/*
 * Identifies a meta item by Type and Id, with value equality over both fields and operators for
 * comparing against a model-layer MetaId.
 */
using Ixlalix.Shared.Model.Base;
using System.Diagnostics.CodeAnalysis;

namespace Ixlalix.Shared.ViewModels;

public class MetaIdViewModel : IEquatable<MetaIdViewModel>
{
    public string Type { get; set; }
    public int Id { get; set; }
    public override bool Equals(object? obj)
    {

        // Requires the exact same runtime type, so a subclass instance never equals a base
        // instance even when Type and Id match.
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
    /// Compares against a MetaId by Type and Id.
    /// </summary>
    public static bool operator ==(MetaIdViewModel? lhs, MetaId? rhs) => lhs is null ? rhs is null : rhs is not null && lhs.Type == rhs.Type && lhs.Id == rhs.Id;
    public static bool operator !=(MetaIdViewModel lhs, MetaId rhs) => !(lhs == rhs);
    /// <summary>
    /// Hashes the same pair that Equals compares, so equal ids always produce equal hashes.
    /// </summary>
    public override int GetHashCode() => (Type, Id).GetHashCode();
    
}

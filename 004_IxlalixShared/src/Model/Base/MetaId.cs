using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using Ixlalix.Shared.Extensions;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

namespace Ixlalix.Shared.Model.Base;

/// <summary>
/// Identity of a meta entry: equality and hashing use Type and Id only, while links and MetaEntity
/// are mutable extras.
/// </summary>
public class MetaId : IEquatable<MetaId>
{
	public string Type { get; init; }

	public int Id { get; init; }

	/// <summary>
	/// Back-reference to the owning entity; excluded from JSON, so a deserialized MetaId has it
	/// null.
	/// </summary>
	[JsonIgnore]
	[IgnoreDataMember]
	public IMetaBase MetaEntity { get; set; }

	/// <summary>
	/// Set semantics keep a child from being recorded twice; the bag of parents allows duplicates.
	/// </summary>
	[JsonIgnore]
	[IgnoreDataMember]
	public ConcurrentHashSet<MetaId> ChildMetaIds { get; } = new();

	[JsonIgnore]
	[IgnoreDataMember]
	public ConcurrentBag<MetaId> ParentMetaIds { get; } = new();

	/// <summary>
	/// Parameterless constructor for deserialization; Type and Id come from init setters.
	/// </summary>
	public MetaId() { }
	public MetaId(string type, int id, MetaBase obj)
	{
		Type = type;
		Id = id;
		MetaEntity = obj;
	}

	public MetaId(string type, int id)
	{
		Type = type;
		Id = id;
	}

	/// <summary>
	/// Get all parent MetaIds which are of a given type
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public List<MetaId> ParentsByType(string type = null)
	{
		// track visited MetaIds to prevent infinite loops with circular references
		var visited = new HashSet<MetaId>();
		// Each call starts with a fresh visited set, so results never carry over between calls.
		return GetParentsByTypeRecursive(type, visited, 0);
	}

	/// <summary>
	/// Recursively get parent MetaIds of a given type
	/// </summary>
	/// <param name="type">The type to filter by, or null for no filtering</param>
	/// <param name="visited">Set of already visited MetaIds to prevent infinite loops</param>
	/// <param name="depth">Current recursion depth</param>
	/// <returns></returns>
	private List<MetaId> GetParentsByTypeRecursive(string type, HashSet<MetaId> visited, int depth)
	{
		var result = new List<MetaId>();

		// safety checks: limit depth and check visited
		const int MAX_DEPTH = 8;
		// Depth 8 caps the walk even without cycles, so ancestors more than eight levels up are
		// never returned.
		if (depth >= MAX_DEPTH || visited.Contains(this))
		{
			return result;
		}

		// mark this MetaId as visited
		visited.Add(this);

		foreach (var parentMeta in ParentMetaIds)
		{
			// add to result if type is null or matches
			if (string.IsNullOrEmpty(type) || parentMeta.Type == type)
			{
				// avoid duplicates
				if (!visited.Contains(parentMeta))
				{
					// A parent reached through two paths is added only once, because visiting
					// marks it before the second path sees it.
					result.Add(parentMeta);
				}
			}

			// recurse up the hierarchy if not visited
			if (!visited.Contains(parentMeta))
			{
				result.AddRange(parentMeta.GetParentsByTypeRecursive(type, visited, depth + 1));
			}
		}

		return result;
	}

	public override string ToString()
	{
		return $"Id={Id}, Type={Type}, Children={ChildMetaIds.Count}, Parents={ParentMetaIds.Count}";
	}
	public override bool Equals(object obj)
	{
		// Exact type match, so a subclass instance never equals a MetaId with the same Type and
		// Id.
		if (obj == null || GetType() != obj.GetType())
		{
			return false;
		}

		var otherId = (MetaId)obj;
		return Id == otherId.Id && Type == otherId.Type;
	}

	public bool Equals([AllowNull] MetaId other)
	{
		return Equals((object)other);
	}

	public static bool operator ==(MetaId lhs, MetaId rhs)
	{
		if (lhs is null)
		{
			if (rhs is null)
			{
				return true;
			}

			return false;
		}

		return lhs.Equals(rhs);
	}

	public static bool operator !=(MetaId lhs, MetaId rhs) => !(lhs == rhs);

	public override int GetHashCode()
	{
		// Uses the same fields as Equals, keeping HashSet and dictionary lookups consistent.
		return (Type, Id).GetHashCode();
	}
}

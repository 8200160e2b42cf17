/*
 * Describes an app's reload metadata as it arrives in JSON, mapped through System.Text.Json
 * attributes onto snake_case keys. AppReloadMetadata is the root: it holds the reload statistics
 * with their hardware, plus lists of Field and Table entries. Reference-typed members are
 * initialised with null!, which only silences nullable warnings, so any key missing from the JSON
 * leaves that member null.
 */
using System.Text.Json.Serialization;

namespace Ixlalix.Shared.Model.QlikAppMetada;

public class Field
{
    [JsonPropertyName("name")]
    public string Name { get; set; } = null!;

    [JsonPropertyName("src_tables")]
    public List<string> SrcTables { get; set; } = null!;

    [JsonPropertyName("is_system")]
    public bool IsSystem { get; set; }

    [JsonPropertyName("is_hidden")]
    public bool IsHidden { get; set; }

    [JsonPropertyName("is_semantic")]
    public bool IsSemantic { get; set; }

    [JsonPropertyName("distinct_only")]
    public bool DistinctOnly { get; set; }

    /// <summary>
    /// Cardinal and TotalCount are long, so counts above int.MaxValue deserialize without overflow.
    /// </summary>
    [JsonPropertyName("cardinal")]
    public long Cardinal { get; set; }

    [JsonPropertyName("total_count")]
    public long TotalCount { get; set; }

    [JsonPropertyName("is_locked")]
    public bool IsLocked { get; set; }

    [JsonPropertyName("always_one_selected")]
    public bool AlwaysOneSelected { get; set; }

    [JsonPropertyName("is_numeric")]
    public bool IsNumeric { get; set; }

    [JsonPropertyName("comment")]
    public string Comment { get; set; } = null!;

    /// <summary>
    /// Tags and SrcTables are null, not empty, when their keys are absent.
    /// </summary>
    [JsonPropertyName("tags")]
    public List<string> Tags { get; set; } = null!;

    [JsonPropertyName("byte_size")]
    public long ByteSize { get; set; }
}

/// <summary>
/// Core and memory figures nested under the reload_meta key.
/// </summary>
public class Hardware
{
    [JsonPropertyName("logical_cores")]
    public int LogicalCores { get; set; }

    [JsonPropertyName("total_memory")]
    public long TotalMemory { get; set; }
}

/// <summary>
/// CPU time is in milliseconds and peak memory is in bytes, as the JSON key names state.
/// </summary>
public class ReloadMeta
{
    [JsonPropertyName("cpu_time_spent_ms")]
    public long CpuTimeSpentMs { get; set; }

    [JsonPropertyName("hardware")]
    public Hardware Hardware { get; set; } = null!;

    [JsonPropertyName("peak_memory_bytes")]
    public long PeakMemoryBytes { get; set; }
}

public class AppReloadMetadata
{
    [JsonPropertyName("reload_meta")]
    public ReloadMeta ReloadMeta { get; set; } = null!;

    [JsonPropertyName("static_byte_size")]
    public long StaticByteSize { get; set; }

    [JsonPropertyName("fields")]
    public List<Field> Fields { get; set; } = null!;

    [JsonPropertyName("tables")]
    public List<Table> Tables { get; set; } = null!;

    [JsonPropertyName("has_section_access")]
    public bool HasSectionAccess { get; set; }

    /// <summary>
    /// The elements are typed as object, so System.Text.Json yields JsonElement values that callers
    /// must inspect themselves.
    /// </summary>
    [JsonPropertyName("tables_profiling_data")]
    public List<object> TablesProfilingData { get; set; } = null!;

    [JsonPropertyName("is_direct_query_mode")]
    public bool IsDirectQueryMode { get; set; }

    /// <summary>
    /// Usage is kept as a raw string with no further parsing.
    /// </summary>
    [JsonPropertyName("usage")]
    public string Usage { get; set; } = null!;
}

/// <summary>
/// Row, field and key-field counts for one table. NoOfRows is a long, and the two field counts are
/// ints.
/// </summary>
public class Table
{
    [JsonPropertyName("name")]
    public string Name { get; set; } = null!;

    [JsonPropertyName("is_system")]
    public bool IsSystem { get; set; }

    [JsonPropertyName("is_semantic")]
    public bool IsSemantic { get; set; }

    [JsonPropertyName("is_loose")]
    public bool IsLoose { get; set; }

    [JsonPropertyName("no_of_rows")]
    public long NoOfRows { get; set; }

    [JsonPropertyName("no_of_fields")]
    public int NoOfFields { get; set; }

    [JsonPropertyName("no_of_key_fields")]
    public int NoOfKeyFields { get; set; }

    [JsonPropertyName("comment")]
    public string Comment { get; set; } = null!;

    [JsonPropertyName("byte_size")]
    public long ByteSize { get; set; }
}

// Stand-in for Audit.NET's Audit.Core event model (Audit.NET is not served): only the members the product uses.
namespace Audit.Core;

public class AuditEvent
{
    public string EventType { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public int Duration { get; set; }
    public AuditTarget Target { get; set; }
    public List<string> Comments { get; set; }
    public Dictionary<string, object> CustomFields { get; set; } = new();
}

public class AuditTarget
{
    public string Type { get; set; }
    public object Old { get; set; }
    public object New { get; set; }
}

// Stand-in for Audit.NET's Audit.Core scope (Audit.NET is not served): a scope records the target
// as it was when created and as it is when disposed, then saves the event through Configuration.DataProvider.
using Newtonsoft.Json.Linq;

namespace Audit.Core;

public interface IAuditScope : IDisposable
{
    AuditEvent Event { get; }
    void Comment(string text);
    void SetCustomField(string fieldName, object value);
    void SetTargetGetter(Func<object> targetGetter);
}

public class AuditScope : IAuditScope
{
    private Func<object> _targetGetter;
    private bool _saved;

    public AuditEvent Event { get; }

    private AuditScope(string eventType, Func<object> target, object extraFields)
    {
        _targetGetter = target;
        Event = new AuditEvent { EventType = eventType, StartDate = DateTime.UtcNow };
        var value = target?.Invoke();
        if (value != null)
            Event.Target = new AuditTarget { Type = value.GetType().Name, Old = Snapshot(value) };
        if (extraFields != null)
            foreach (var p in extraFields.GetType().GetProperties())
                Event.CustomFields[p.Name] = p.GetValue(extraFields);
    }

    public static IAuditScope Create(string eventType, Func<object> target, object extraFields) => new AuditScope(eventType, target, extraFields);

    public void Comment(string text) => (Event.Comments ??= new List<string>()).Add(text);

    public void SetCustomField(string fieldName, object value) => Event.CustomFields[fieldName] = value;

    public void SetTargetGetter(Func<object> targetGetter) => _targetGetter = targetGetter;

    public void Dispose()
    {
        if (_saved)
            return;
        _saved = true;
        var value = _targetGetter?.Invoke();
        if (Event.Target != null || value != null)
        {
            Event.Target ??= new AuditTarget { Type = value.GetType().Name };
            Event.Target.New = Snapshot(value);
        }
        Event.EndDate = DateTime.UtcNow;
        Event.Duration = (int)(Event.EndDate.Value - Event.StartDate).TotalMilliseconds;
        // Saving blocks on the provider's InsertEventAsync, whereas Audit.NET's own scope saves
        // through the provider's synchronous InsertEvent when it is disposed.
        Configuration.DataProvider?.InsertEventAsync(Event).GetAwaiter().GetResult();
    }

    private static object Snapshot(object value) => value == null ? null : JToken.FromObject(value);
}

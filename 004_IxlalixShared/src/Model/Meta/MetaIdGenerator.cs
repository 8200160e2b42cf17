/*
 * Hands out ids from one counter shared across the process.
 */
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Shared.Model.Meta;

public static class MetaIdGenerator
{
    private static int _counter = 0;

    public static MetaId Get(MetaBase obj)
    {
        var nextId = Interlocked.Increment(ref _counter);

        // For example, the third call gives 3, or -3 for a FunctionMeta.
        return new MetaId(obj.GetType().Name, obj is AnalysisFlag or FunctionMeta or MemoryMeta ? -nextId : nextId, obj);
    }
}

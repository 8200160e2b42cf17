/*
 * A read-only pair with value-based equality: pairs made from equal elements compare equal and
 * hash alike, so they can serve as dictionary keys or set members.
 */
using System.Collections.Generic;

internal sealed class Pair<T0, T1>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly T0 first;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly T1 second;

    [System.Diagnostics.DebuggerHidden]
    public Pair(T0 first, T1 second)
    {
        this.first = first;
        this.second = second;
    }

    public T0 GetFirst()
    {
        return first;
    }

    public T1 GetSecond()
    {
        return second;
    }

    [System.Diagnostics.DebuggerHidden]
    public override bool Equals(object obj)
    {
        Pair<T0, T1> other = obj as Pair<T0, T1>;
        // Equal if both are the same reference, or if other is this exact Pair type and its
        // elements match by each type's default comparer. Null or any other type gives false.
        return ReferenceEquals(this, other) || other != null && EqualityComparer<T0>.Default.Equals(first, other.first) && EqualityComparer<T1>.Default.Equals(second, other.second);
    }

    [System.Diagnostics.DebuggerHidden]
    public override int GetHashCode()
    {
        // Mixes the first element's hash in before the second's, so swapping the values usually
        // changes the hash. Null elements hash without throwing.
        return (-1044955579 + EqualityComparer<T0>.Default.GetHashCode(first)) * -1521134295 + EqualityComparer<T1>.Default.GetHashCode(second);
    }

    [System.Diagnostics.DebuggerHidden]
    public override string ToString()
    {
        string format = StringTable.bhg(-874725983);
        object[] args = new object[2];
        args[0] = first != null ? first.ToString() : null;
        args[1] = second != null ? second.ToString() : null;
        return string.Format(null, format, args);
    }
}

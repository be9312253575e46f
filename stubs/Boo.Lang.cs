// Stand-in for the Boo runtime (Boo.Lang), which no registry here serves: the generator base classes
// that the compiled coroutines derive from, with the members that they call.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang;

public abstract class GenericGenerator<T> : IEnumerable<T>
{
    public abstract IEnumerator<T> GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}

public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
{
    protected T _current;
    protected int _state;
    public T Current => _current;
    object IEnumerator.Current => _current;
    public abstract bool MoveNext();
    public void Reset() => throw new System.NotSupportedException();
    public void Dispose() { }
    protected bool Yield(int state, T value)
    {
        _state = state;
        _current = value;
        return true;
    }
}

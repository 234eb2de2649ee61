using System;
using System.Collections.Generic;

/// <summary>
/// The listeners of a signal, in call order. A listener added twice is called twice (Contais lets a
/// caller check first). Dispatch calls a copy of the list, so a listener may add or remove listeners,
/// itself included, while it runs.
/// </summary>
public abstract class BaseSignal<TListener> where TListener : Delegate
{
    private readonly List<TListener> listeners = new List<TListener>();

    public void AddListener(TListener listener)
    {
        listeners.Add(listener);
    }

    /// <summary>Called before the listeners already added.</summary>
    public void AddListenerTop(TListener listener)
    {
        listeners.Insert(0, listener);
    }

    public void AddListenerOnTop(TListener listener)
    {
        AddListenerTop(listener);
    }

    public void RemoveListener(TListener listener)
    {
        listeners.Remove(listener);
    }

    public void RemoveAllListeners()
    {
        listeners.Clear();
    }

    public bool Contais(TListener listener)
    {
        return listeners.Contains(listener);
    }

    protected void Call(Action<TListener> invoke)
    {
        TListener[] current = listeners.ToArray();
        foreach (TListener listener in current)
            invoke(listener);
    }
}

public class Signal : BaseSignal<Action>
{
    public void Dispatch()
    {
        Call(listener => listener());
    }
}

public class Signal<T> : BaseSignal<Action<T>>
{
    public void Dispatch(T arg)
    {
        Call(listener => listener(arg));
    }
}

public class Signal<T, U> : BaseSignal<Action<T, U>>
{
    public void Dispatch(T arg1, U arg2)
    {
        Call(listener => listener(arg1, arg2));
    }
}

public class Signal<T, U, V> : BaseSignal<Action<T, U, V>>
{
    public void Dispatch(T arg1, U arg2, V arg3)
    {
        Call(listener => listener(arg1, arg2, arg3));
    }
}

using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide events by name. A listener gets the broadcasts of its event name with the same argument
/// types; adding a listener of other argument types to a name, or broadcasting other types to it,
/// throws. A return listener answers RequireValue with a value.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, Delegate> mEventTable = new Dictionary<string, Delegate>();

    #region AddListener
    public static void AddListener(string eventType, Callback handler)
    {
        OnListenerAdding(eventType, handler);
    }

    public static void AddListener<T>(string eventType, Callback<T> handler)
    {
        OnListenerAdding(eventType, handler);
    }

    public static void AddListener<T, U>(string eventType, Callback<T, U> handler)
    {
        OnListenerAdding(eventType, handler);
    }

    public static void AddListener<T, U, V>(string eventType, Callback<T, U, V> handler)
    {
        OnListenerAdding(eventType, handler);
    }

    public static void AddListener<T, U, V, F>(string eventType, Callback<T, U, V, F> handler)
    {
        OnListenerAdding(eventType, handler);
    }

    public static void AddReturnListener(string eventType, CallbackReturn handler)
    {
        OnListenerAdding(eventType, handler);
    }

    public static void AddReturnListener<T>(string eventType, CallbackReturn<T> handler)
    {
        OnListenerAdding(eventType, handler);
    }
    #endregion

    #region RemoveListener
    public static void RemoveListener(string eventType, Callback handler)
    {
        OnListenerRemoving(eventType, handler);
    }

    public static void RemoveListener<T>(string eventType, Callback<T> handler)
    {
        OnListenerRemoving(eventType, handler);
    }

    public static void RemoveListener<T, U>(string eventType, Callback<T, U> handler)
    {
        OnListenerRemoving(eventType, handler);
    }

    public static void RemoveListener<T, U, V>(string eventType, Callback<T, U, V> handler)
    {
        OnListenerRemoving(eventType, handler);
    }

    public static void RemoveListener<T, U, V, F>(string eventType, Callback<T, U, V, F> handler)
    {
        OnListenerRemoving(eventType, handler);
    }

    /// <summary>
    /// Drops every listener of the event name (used for return listeners).
    /// </summary>
    public static void OnListenerRemoved(string eventType)
    {
        mEventTable.Remove(eventType);
    }

    /// <summary>
    /// Drops every listener of every event.
    /// </summary>
    public static void Cleanup()
    {
        mEventTable.Clear();
    }
    #endregion

    #region Broadcast
    public static void Broadcast(string eventType)
    {
        Callback callback = GetListeners<Callback>(eventType);
        if (callback != null)
        {
            callback();
        }
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        Callback<T> callback = GetListeners<Callback<T>>(eventType);
        if (callback != null)
        {
            callback(arg1);
        }
    }

    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        Callback<T, U> callback = GetListeners<Callback<T, U>>(eventType);
        if (callback != null)
        {
            callback(arg1, arg2);
        }
    }

    public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3)
    {
        Callback<T, U, V> callback = GetListeners<Callback<T, U, V>>(eventType);
        if (callback != null)
        {
            callback(arg1, arg2, arg3);
        }
    }

    /// <summary>
    /// The answer of the event's return listener (the last one added if several), or null if none.
    /// </summary>
    public static object RequireValue(string eventType)
    {
        CallbackReturn callback = GetListeners<CallbackReturn>(eventType);
        return callback != null ? callback() : null;
    }

    public static object RequireValue<T>(string eventType, T arg1)
    {
        CallbackReturn<T> callback = GetListeners<CallbackReturn<T>>(eventType);
        return callback != null ? callback(arg1) : null;
    }
    #endregion

    private static void OnListenerAdding(string eventType, Delegate handler)
    {
        Delegate d;
        if (mEventTable.TryGetValue(eventType, out d) && d != null && d.GetType() != handler.GetType())
        {
            throw new InvalidOperationException(string.Format(
                "Messenger: listener of type {0} added to event {1}, whose listeners are of type {2}",
                handler.GetType().Name, eventType, d.GetType().Name));
        }
        // The same handler added twice is called twice.
        mEventTable[eventType] = Delegate.Combine(d, handler);
    }

    /// <summary>
    /// Removing a handler that was not added does nothing.
    /// </summary>
    private static void OnListenerRemoving(string eventType, Delegate handler)
    {
        Delegate d;
        if (!mEventTable.TryGetValue(eventType, out d) || d.GetType() != handler.GetType())
        {
            return;
        }
        d = Delegate.Remove(d, handler);
        if (d == null)
        {
            mEventTable.Remove(eventType);
        }
        else
        {
            mEventTable[eventType] = d;
        }
    }

    /// <summary>
    /// The event's listeners, null when it has none; throws when they take other arguments.
    /// </summary>
    private static T GetListeners<T>(string eventType) where T : class
    {
        Delegate d;
        if (!mEventTable.TryGetValue(eventType, out d) || d == null)
        {
            return null;
        }
        T callback = d as T;
        if (callback == null)
        {
            throw new InvalidOperationException(string.Format(
                "Messenger: broadcast of event {0} as {1}, but its listeners are of type {2}",
                eventType, typeof(T).Name, d.GetType().Name));
        }
        return callback;
    }
}

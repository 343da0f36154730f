/*
 * Provides a string-keyed event bus that lasts for the whole process. MessengerTable keeps one
 * multicast delegate per event name, and the typed front ends Messenger and Messenger<T> add,
 * remove and broadcast through it. A listener joins an event only when its delegate type matches
 * the stored one exactly. Broadcast fetches the delegate, casts it to the caller's callback type
 * and invokes every listener in the order they were added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region Public

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

public delegate void DispatchEvent(byte type, object data);
#endregion

#region Messenger
/// <summary>
/// Named events. The listeners of one event share one signature; adding or broadcasting with
/// other argument types throws, naming the event.
/// </summary>
internal static class MessengerTable
{
    /// <summary>
    /// Maps each event name to the combined delegate of all its listeners, shared by every front
    /// end.
    /// </summary>
    private static readonly Dictionary<string, Delegate> _events = new Dictionary<string, Delegate>();

    internal static void Add(string eventType, Delegate listener)
    {
        Delegate d;
        _events.TryGetValue(eventType, out d);
        // Exact runtime type comparison makes Callback<int> and Callback<long> under one name
        // conflict and throw.
        if (d != null && d.GetType() != listener.GetType())
            throw new InvalidOperationException("Listener of " + eventType + " takes other arguments than " + d.GetType().Name);
        // Combine with a null first argument returns the listener itself; adding one handler twice
        // makes it run twice.
        _events[eventType] = Delegate.Combine(d, listener);
    }

    internal static void Remove(string eventType, Delegate listener)
    {
        Delegate d;
        if (_events.TryGetValue(eventType, out d))
        {
            d = Delegate.Remove(d, listener);
            // Remove yields null when no listeners remain; dropping the key then lets a later Add
            // use another signature.
            if (d == null)
                _events.Remove(eventType);
            else
                _events[eventType] = d;
        }
    }

    internal static T Get<T>(string eventType, MessengerMode mode) where T : class
    {
        Delegate d;
        if (!_events.TryGetValue(eventType, out d))
        {
            // In RequireListener mode a missing key, including after the last Remove, throws
            // instead of returning null.
            if (mode == MessengerMode.RequireListener)
                throw new InvalidOperationException("Broadcasting " + eventType + " without listeners");
            return null;
        }
        // The cast yields null, and so throws, when the stored delegate type differs from the
        // requested one.
        T callback = d as T;
        if (callback == null)
            throw new InvalidOperationException("Broadcasting " + eventType + " with arguments its listeners do not take");
        return callback;
    }
}

public static class Messenger
{
    public static void AddListener(string eventType, Callback handler)
    {
        MessengerTable.Add(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        MessengerTable.Remove(eventType, handler);
    }

    public static void Broadcast(string eventType, MessengerMode mode = MessengerMode.DontRequireListener)
    {
        Callback callback = MessengerTable.Get<Callback>(eventType, mode);
        if (callback != null)
            callback();
    }
}

public static class Messenger<T>
{
    public static void AddListener(string eventType, Callback<T> handler)
    {
        MessengerTable.Add(eventType, handler);
    }

    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        MessengerTable.Remove(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg1, MessengerMode mode = MessengerMode.DontRequireListener)
    {
        Callback<T> callback = MessengerTable.Get<Callback<T>>(eventType, mode);
        if (callback != null)
            callback(arg1);
    }
}
#endregion

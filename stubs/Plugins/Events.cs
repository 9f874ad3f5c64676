// Stand-in for the plug-ins' shared base: SA_Singleton (one kept instance of a service) and the
// EventDispatcher/CEvent event model.
using System.Collections.Generic;
using UnityEngine;

public delegate void EventHandlerFunction(CEvent e);

public class CEvent
{
    public object data { get; private set; }
    public EventDispatcher dispatcher { get; private set; }

    public CEvent(object data, EventDispatcher dispatcher)
    {
        this.data = data;
        this.dispatcher = dispatcher;
    }
}

public class EventDispatcher : MonoBehaviour
{
    Dictionary<string, List<EventHandlerFunction>> listeners = new Dictionary<string, List<EventHandlerFunction>>();

    public void addEventListener(string eventName, EventHandlerFunction handler)
    {
        if (!listeners.ContainsKey(eventName))
        {
            listeners[eventName] = new List<EventHandlerFunction>();
        }
        listeners[eventName].Add(handler);
    }

    public void removeEventListener(string eventName, EventHandlerFunction handler)
    {
        if (listeners.ContainsKey(eventName))
        {
            listeners[eventName].Remove(handler);
        }
    }

    public void dispatch(string eventName, object data)
    {
        if (listeners.ContainsKey(eventName))
        {
            CEvent e = new CEvent(data, this);
            foreach (EventHandlerFunction handler in listeners[eventName].ToArray())
            {
                handler(e);
            }
        }
    }
}

/// <summary>One instance of a service, made on first use and kept across scenes.</summary>
public class SA_Singleton<T> : EventDispatcher where T : SA_Singleton<T>
{
    static T current;

    public static T instance
    {
        get
        {
            if (current == null)
            {
                current = new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(current.gameObject);
            }
            return current;
        }
    }
}

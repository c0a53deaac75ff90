using System;
using System.Collections.Generic;

/// <summary>
/// Marks an object that listens on the Eve event bus, so that all it listens to can be dropped at
/// once.
/// </summary>
public interface EventListener
{
}

/// <summary>
/// The game's event bus: handlers listen by event type and each triggered event reaches every
/// handler of its type, in the order they listened.
/// </summary>
public static class Eve
{
    private class Handler
    {
        public Action<BaseEvent> action;
        public EventListener listener;
    }

    private static readonly Dictionary<Type, List<Handler>> handlers = new Dictionary<Type, List<Handler>>();

    public static void Listen<T>(Action<BaseEvent> handler, EventListener listener) where T : BaseEvent
    {
        List<Handler> list;
        if (!handlers.TryGetValue(typeof(T), out list))
        {
            list = new List<Handler>();
            handlers.Add(typeof(T), list);
        }
        list.Add(new Handler { action = handler, listener = listener });
    }

    /// <summary>
    /// Handlers added or cancelled while the event is delivered take effect from the next event.
    /// </summary>
    public static void TriggerEvent(BaseEvent bEvent)
    {
        List<Handler> list;
        if (!handlers.TryGetValue(bEvent.GetType(), out list))
        {
            return;
        }

        foreach (Handler handler in list.ToArray())
        {
            handler.action(bEvent);
        }
    }

    /// <summary>
    /// Drops every handler the listener registered; the name only tells who asked.
    /// </summary>
    public static void CancelListener(EventListener listener, string name)
    {
        foreach (List<Handler> list in handlers.Values)
        {
            list.RemoveAll(h => ReferenceEquals(h.listener, listener));
        }
    }

    public static void ClearAll()
    {
        handlers.Clear();
    }
}

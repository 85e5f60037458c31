using System.Collections.Generic;

namespace Alribex
{
    enum VALREVIOEventType
    {
        AlriBex_Update_Events
    }

    delegate void ValrevioEventHandler(params object[] args);

    /// <summary>
    /// A static hub: listeners register per event type, and raising a type calls each of its
    /// listeners in the order they registered.
    /// </summary>
    static class ValrevioEvent
    {
        static readonly Dictionary<VALREVIOEventType, ValrevioEventHandler> events = new Dictionary<VALREVIOEventType, ValrevioEventHandler>();

        public static void EventListen(VALREVIOEventType type, ValrevioEventHandler handler)
        {
            events.TryGetValue(type, out ValrevioEventHandler listeners);
            events[type] = listeners + handler;
        }

        public static void EventRemove(VALREVIOEventType type, ValrevioEventHandler handler)
        {
            if (events.TryGetValue(type, out ValrevioEventHandler listeners))
            {
                events[type] = listeners - handler;
            }
        }

        public static void EventDispatch(VALREVIOEventType type, params object[] args)
        {
            if (events.TryGetValue(type, out ValrevioEventHandler listeners) && listeners != null)
            {
                listeners(args);
            }
        }
    }
}

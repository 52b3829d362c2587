/*
 * Delivers domain events to the handlers registered for their type. Raise runs every handler for
 * the event's type synchronously on the raising thread, and does nothing when none is registered.
 * Registration and raising may happen on different threads.
 */
using System;
using System.Collections.Generic;
using Valid.Shared.DomainEvents.Contracts;

namespace Valid.Shared.DomainEvents
{
    public class DomainEventManager
    {
        private readonly Dictionary<Type, List<Delegate>> _handlers = new Dictionary<Type, List<Delegate>>();

        public void Register<T>(Action<T> handler) where T : IDomainEvent
        {
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(typeof(T), out var list))
                    _handlers[typeof(T)] = list = new List<Delegate>();
                list.Add(handler);
            }
        }

        public void Raise<T>(T @event) where T : IDomainEvent
        {
            Delegate[] handlers;
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(typeof(T), out var list))
                    return;
                handlers = list.ToArray();
            }
            foreach (Action<T> handler in handlers)
                handler(@event);
        }
    }
}

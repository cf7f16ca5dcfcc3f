/*
 * Keeps a lock-guarded list of handler objects and delivers messages to them on a given
 * SynchronizationContext. Registration stores an object as given, a newly constructed instance, or
 * an action wrapped in ActionHandler, with no check that it handles anything. ShowMessage posts
 * delivery to the context; the lock is held only while copying the matching IEventHandler<T>
 * items, so handlers run without it and may add or remove items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace FileTransfer {
    public class SyncEventDispatcher : IGenericHandler {
        private readonly SynchronizationContext _context;
        private readonly List<object> _items = new List<object>();
        private readonly object _lockObj = new object();

        public SyncEventDispatcher(SynchronizationContext context) {
            _context = context;
        }

        /// <summary>
        /// Duplicates are allowed, so an object added twice gets each message twice; Remove takes
        /// out only the first occurrence.
        /// </summary>
        public void Add(object item) {
            lock (_lockObj)
                _items.Add(item);
        }

        public void Remove(object item) {
            lock (_lockObj)
                _items.Remove(item);
        }

        public void Register<T>(T instance) {
            Add(instance);
        }

        public void Register<T>() where T : new() {
            Add(new T());
        }

        /// <summary>
        /// The action handles every message of type T.
        /// </summary>
        public void Register<T>(Action<T> configure) where T : class {
            Add(new ActionHandler<T>(configure));
        }

        /// <summary>
        /// Posts the message to the context's thread, where each handler of T added by then gets it.
        /// </summary>
        public void ShowMessage<T>(T message) {
            _context.Post(state => {
                List<IEventHandler<T>> handlers;
                lock (_lockObj)
                    handlers = _items.OfType<IEventHandler<T>>().ToList();
                foreach (IEventHandler<T> handler in handlers)
                    handler.HandleEvent(message);
            }, null);
        }

        private class ActionHandler<T> : IEventHandler<T> {
            private readonly Action<T> _action;

            public ActionHandler(Action<T> action) {
                _action = action;
            }

            public void HandleEvent(T @event) {
                _action(@event);
            }
        }
    }
}

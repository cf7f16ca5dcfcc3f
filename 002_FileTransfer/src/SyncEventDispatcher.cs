using System.Collections.Generic;
using System.Threading;

namespace FileTransfer {
    public class SyncEventDispatcher : IGenericHandler {
        private readonly SynchronizationContext _context;
        private readonly List<object> _items = new List<object>();
        private readonly object _lockObj = new object();

        /// <summary>
        /// The context and the lock are set once here and never replaced; the item list is created
        /// with the object.
        /// </summary>
        public SyncEventDispatcher(SynchronizationContext context) {
            _context = context;
        }
    }
}

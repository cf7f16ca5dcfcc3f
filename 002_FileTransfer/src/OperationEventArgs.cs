/*
 * Event data for an operation's outcome: a success flag and the exception, both set at
 * construction. The internal fields stay writable inside the assembly, while outside code gets
 * read-only properties.
 */
namespace FileTransfer
{
    using System;

    internal class OperationEventArgs : EventArgs
    {
        internal bool succeeded;
        internal Exception error;

        public OperationEventArgs(bool succeeded, Exception error)
        {
            this.succeeded = succeeded;
            this.error = error;
        }

        public bool Succeeded
        {
            get
            {
                return this.succeeded;
            }
        }

        public Exception Error
        {
            get
            {
                return this.error;
            }
        }
    }
}

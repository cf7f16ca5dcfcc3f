namespace FileTransfer
{
    using System;

    /// <summary>
    /// Nothing ties the flag to the exception, so Succeeded can be false while Error is null.
    /// </summary>
    internal class OperationEventArgs : EventArgs
    {
        internal bool succeeded;
        internal Exception error;

        public OperationEventArgs(bool b, Exception _exception)
        {
            this.succeeded = b;
            this.error = _exception;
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

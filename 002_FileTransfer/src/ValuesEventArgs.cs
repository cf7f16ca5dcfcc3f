/*
 * Event data carrying a dictionary of string values and an exception, both set by the constructor.
 * The dictionary is handed out as the same reference it was given, so a handler that changes it
 * changes the sender's dictionary.
 */
namespace FileTransfer
{
    using System;
    using System.Collections.Generic;

    internal class ValuesEventArgs : EventArgs
    {
        internal Dictionary<string, string> values;
        internal Exception error;

        internal ValuesEventArgs(Dictionary<string, string> updates, Exception error)
        {
            this.values = updates;
            this.error = error;
        }

        public Dictionary<string, string> Values
        {
            get
            {
                return this.values;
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

/*
 * Event data for a status report: completion, retry and final flags, an exception, and public
 * message, source and detail strings. No constructor is declared, so every instance value starts
 * at its default and is set through the fields or setters. Completed and Failure have getters
 * only, so outside code can read them but not set them.
 */
namespace FileTransfer
{
    using System;

    internal class StatusEventArgs : EventArgs
    {
        internal bool Completed;
        internal bool Retrying;
        internal bool Final;
        internal Exception Failure;
        /// <summary>
        /// Verbose and Strict are static and read once from configuration, so every instance shares
        /// them. Setting IsVerbose or IsStrict on one event changes the value for all events.
        /// </summary>
        internal static bool Verbose = ConfigValues.GetInt(24512) != 0;
        internal static bool Strict = ConfigValues.GetInt(24516) != 0;
        public string Message;
        public string Source;
        public string Details;

        public bool IsComplete
        {
            get
            {
                return this.Completed;
            }
        }

        public bool IsRetrying
        {
            get
            {
                return this.Retrying;
            }
            set
            {
                this.Retrying = value;
            }
        }

        public bool IsFinal
        {
            get
            {
                return this.Final;
            }
            set
            {
                this.Final = value;
            }
        }

        public Exception Error
        {
            get
            {
                return this.Failure;
            }
        }

        public bool IsVerbose
        {
            get
            {
                return Verbose;
            }
            set
            {
                Verbose = value;
            }
        }

        public bool IsStrict
        {
            get
            {
                return Strict;
            }
            set
            {
                Strict = value;
            }
        }
    }
}

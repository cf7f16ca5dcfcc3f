/*
 * Event data naming a process and any exception tied to it. ProcessInstance and Failure come from
 * the constructor and are exposed read-only; the handled flag can be changed through IsHandled.
 */
namespace FileTransfer
{
    using System;
    using System.Diagnostics;

    internal class ProcessEventArgs : EventArgs
    {
        internal Process ProcessInstance;
        internal Exception Failure;
        /// <summary>
        /// The starting value of Handled comes from configuration: any non-zero value makes it
        /// true, and zero makes it false.
        /// </summary>
        internal bool Handled = ConfigValues.GetInt(24520) != 0;

        internal ProcessEventArgs(Process process, Exception error)
        {
            this.ProcessInstance = process;
            this.Failure = error;
        }

        public Process Process
        {
            get
            {
                return this.ProcessInstance;
            }
        }

        public Exception Error
        {
            get
            {
                return this.Failure;
            }
        }

        public bool IsHandled
        {
            get
            {
                return this.Handled;
            }
            set
            {
                this.Handled = value;
            }
        }
    }
}

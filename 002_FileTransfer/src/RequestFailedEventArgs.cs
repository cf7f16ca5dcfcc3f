/*
 * Event data for a failed HTTP request: the HttpWebRequest that failed and the exception raised.
 * Both are set by the constructor and read through Request and Error, while the internal fields
 * remain writable within the assembly.
 */
namespace FileTransfer
{
    using System;
    using System.Net;

    internal class RequestFailedEventArgs : EventArgs
    {
        internal HttpWebRequest WebRequest;
        internal Exception Failure;

        internal RequestFailedEventArgs(HttpWebRequest request, Exception ex)
        {
            this.WebRequest = request;
            this.Failure = ex;
        }

        public HttpWebRequest Request
        {
            get
            {
                return this.WebRequest;
            }
        }

        public Exception Error
        {
            get
            {
                return this.Failure;
            }
        }
    }
}

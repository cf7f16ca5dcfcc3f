using System;
using System.Threading;
using System.Threading.Tasks;
using NetMQ.Sockets;

namespace FileTransfer
{
    /// <summary>
    /// A connection to one station's agent for RPC: a MessageBroker over a dealer socket.
    /// </summary>
    public class TransferSession : IDisposable
    {
        /// <summary>
        /// The agent's file service and its methods: DownloadFile takes a SessionFileInfo (station
        /// name, file name) and answers a DownloadResult (handle, size, hash); ReadFile takes a
        /// StreamSegment and answers a DataResult; CloseFile takes a CancelStatus and answers a
        /// SimpleResult; ListFiles takes a SessionFileInfo (the folder) and answers its entries.
        /// </summary>
        public const string FileService = "Files";
        public const int ChunkSize = 65536;

        private readonly DealerSocket socket;
        private readonly CompletionAdapters fileService;

        public TransferSession(string endpoint, int timeout = 30000)
        {
            Endpoint = endpoint;
            socket = new DealerSocket();
            socket.Connect(endpoint);
            Broker = new MessageBroker(socket, timeout);
            fileService = new CompletionAdapters(Broker);
        }

        public string Endpoint { get; private set; }

        public MessageBroker Broker { get; private set; }

        /// <summary>
        /// The service proxy for T over the broker; only IOpiekunTellefenService is served.
        /// </summary>
        public T Rpc<T>() where T : class
        {
            return fileService as T ?? throw new NotSupportedException(typeof(T).Name);
        }

        /// <summary>
        /// One call through the broker; the task ends with the response, or with RpcException
        /// when the call failed (agent error, timeout, closed session) or was canceled.
        /// </summary>
        public Task<T> Call<T>(string service, string method, ICallbackRegistry request) where T : ICookieCallback, new()
        {
            RpcTask<T> call = new RpcTask<T>();
            Broker.Send(service, method, request, call.Response, call.Controller, call);
            return call.Task;
        }

        public void Dispose()
        {
            Broker.Dispose();
            socket.Dispose();
        }

        private class RpcTask<T> : TypedRpcCall<T> where T : ICookieCallback, new()
        {
            private readonly TaskCompletionSource<T> source = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);

            public RpcTask() : base(null)
            {
            }

            public Task<T> Task
            {
                get { return source.Task; }
            }

            public override void Reset()
            {
                if (Controller.Failed || Controller.Canceled)
                    source.TrySetException(new RpcException(Controller.ErrorCode, Controller.ErrorText));
                else
                    source.TrySetResult(Response);
            }
        }
    }

    /// <summary>
    /// Text for the MessageBroker's MessageReceived event.
    /// </summary>
    public class FormattedEventArgs : EventArgs
    {
        public FormattedEventArgs(string format, params object[] args)
        {
            Text = string.Format(format, args);
        }

        public string Text { get; private set; }
    }
}

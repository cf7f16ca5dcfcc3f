using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using NetMQ.Sockets;
using OpiekunConsole.OpiekunTellefenServiceReference;
using ServiceDownloadResult = OpiekunConsole.OpiekunTellefenServiceReference.DownloadResult;
using ServiceDataResult = OpiekunConsole.OpiekunTellefenServiceReference.DataResult;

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
        /// SimpleResult.
        /// </summary>
        public const string FileService = "Files";
        public const int ChunkSize = 65536;

        private readonly DealerSocket socket;
        private readonly FileServiceProxy fileService;

        public TransferSession(string endpoint, int timeout = 30000)
        {
            Endpoint = endpoint;
            socket = new DealerSocket();
            socket.Connect(endpoint);
            Broker = new MessageBroker(socket, timeout);
            fileService = new FileServiceProxy(this);
        }

        public string Endpoint { get; private set; }

        public MessageBroker Broker { get; private set; }

        /// <summary>
        /// The service proxy for T; only IOpiekunTellefenService is served.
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

        private class FileServiceProxy : IOpiekunTellefenService
        {
            private readonly TransferSession session;

            public FileServiceProxy(TransferSession session)
            {
                this.session = session;
            }

            /// <summary>
            /// Opens the file on the agent, reads it whole in chunks and closes it. A failed call
            /// gives a failed ResultCode. debug is not sent.
            /// </summary>
            public async Task<ServiceDownloadResult> DownloadFileAsync(string computerName, string fileName, bool debug)
            {
                var download = new ServiceDownloadResult();
                try
                {
                    DownloadResult opened = await session.Call<DownloadResult>(FileService, "DownloadFile", new SessionFileInfo(computerName, fileName, null, false));
                    download.ResultCode = opened.Result;
                    if (!opened.Result.IsSuccess)
                        return download;
                    byte[] blob = new byte[opened.Size];
                    for (long position = 0; position < blob.Length;)
                    {
                        int length = (int)Math.Min(ChunkSize, blob.Length - position);
                        DataResult chunk = await session.Call<DataResult>(FileService, "ReadFile", new StreamSegment(opened.Handle, position, length));
                        download.ResultCode = chunk.Result;
                        if (chunk.Result.IsSuccess && (chunk.Data.Count == 0 || chunk.Data.Count > length))
                            download.ResultCode = new OperationResult(ErrorCodes.failureCode, "Bad chunk");
                        if (!download.ResultCode.IsSuccess)
                            break;
                        Buffer.BlockCopy(chunk.Data.Items, 0, blob, (int)position, chunk.Data.Count);
                        position += chunk.Data.Count;
                    }
                    await session.Call<SimpleResult>(FileService, "CloseFile", new CancelStatus(opened.Handle, false));
                    if (download.ResultCode.IsSuccess)
                        download.Blob = blob;
                }
                catch (RpcException ex)
                {
                    download.ResultCode = new OperationResult(ex.ErrorCode, ex.ErrorText);
                }
                return download;
            }

            /// <summary>
            /// The blob is the downloaded file the caller holds (a stream in its Context): the
            /// chunk is read from it, with no call to the agent.
            /// </summary>
            public Task<ServiceDataResult> ReadFileAsync(BlobId blobId, long offset, int count)
            {
                Stream stream = (Stream)blobId.Context;
                byte[] content = new byte[count];
                int read;
                lock (stream)
                {
                    stream.Position = offset;
                    read = stream.Read(content, 0, count);
                }
                return Task.FromResult(new ServiceDataResult
                {
                    ResultCode = new OperationResult(ErrorCodes.successCode, null),
                    Blob = new BlobData { Count = read, Content = content }
                });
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

    /// <summary>
    /// CallbackRegistry starts with no worker thread; StartRequestWorkerThread makes one.
    /// </summary>
    internal static class WorkerThreadCache
    {
        public static Thread Worker
        {
            get { return null; }
        }
    }
}

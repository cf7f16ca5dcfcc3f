using System;
using System.IO;
using OpiekunConsole.OpiekunTellefenServiceReference;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
using ServiceDownloadResult = OpiekunConsole.OpiekunTellefenServiceReference.DownloadResult;
using ServiceDataResult = OpiekunConsole.OpiekunTellefenServiceReference.DataResult;
namespace FileTransfer
{
    /// <summary>
    /// Holds the request handler and nests adapter classes. Each adapter derives from
    /// TypedRpcCall&lt;T&gt; and pairs a callback with a TaskCompletionSource&lt;T&gt;, one
    /// constructor for each way of receiving the result.
    /// </summary>
    public class CompletionAdapters : IOpiekunTellefenService
    {
        /// <summary>
        /// Static, so one value is shared by every CompletionAdapters instance and every thread.
        /// </summary>
        private static string sharedName;
        protected IRequestHandler connection;
        /// <summary>
        /// The handler is stored as passed and is reached by subclasses through the protected
        /// connection field.
        /// </summary>
        public CompletionAdapters(
            IRequestHandler client
        )
        {
            connection = client;
        }
        /// <summary>
        /// Opens the file on the agent, reads it whole in chunks and closes it. A failed call
        /// gives a failed ResultCode. debug is not sent.
        /// </summary>
        public async Tasks.Task<ServiceDownloadResult> DownloadFileAsync(string computerName, string fileName, bool debug)
        {
            var download = new ServiceDownloadResult();
            DownloadResult opened = await Call<DownloadResult>("DownloadFile", new SessionFileInfo(computerName, fileName, null, false), source => new DownloadOperation(source, null));
            download.ResultCode = opened.Result;
            if (!opened.Result.IsSuccess)
                return download;
            byte[] blob = new byte[opened.Size];
            for (long position = 0; position < blob.Length;)
            {
                int length = (int)Math.Min(TransferSession.ChunkSize, blob.Length - position);
                DataResult chunk = await Call<DataResult>("ReadFile", new StreamSegment(opened.Handle, position, length), source => new DataOperation(source, null));
                download.ResultCode = chunk.Result;
                if (chunk.Result.IsSuccess && (chunk.Data.Count == 0 || chunk.Data.Count > length))
                    download.ResultCode = new OperationResult(ErrorCodes.failureCode, "Bad chunk");
                if (!download.ResultCode.IsSuccess)
                    break;
                Buffer.BlockCopy(chunk.Data.Items, 0, blob, (int)position, chunk.Data.Count);
                position += chunk.Data.Count;
            }
            await Call<SimpleResult>("CloseFile", new CancelStatus(opened.Handle, false), source => new SimpleOperation(source, null));
            if (download.ResultCode.IsSuccess)
                download.Blob = blob;
            return download;
        }
        /// <summary>
        /// The blob is the downloaded file the caller holds (a stream in its Context): the
        /// chunk is read from it, with no call to the agent.
        /// </summary>
        public Tasks.Task<ServiceDataResult> ReadFileAsync(BlobId blobId, long offset, int count)
        {
            Stream stream = (Stream)blobId.Context;
            byte[] content = new byte[count];
            int read;
            lock (stream)
            {
                stream.Position = offset;
                read = stream.Read(content, 0, count);
            }
            return Tasks.Task.FromResult(new ServiceDataResult
            {
                ResultCode = new OperationResult(ErrorCodes.successCode, null),
                Blob = new BlobData { Count = read, Content = content }
            });
        }
        /// <summary>
        /// The entries of a folder on the station (the agent's ListFiles); Data is null when the
        /// call failed.
        /// </summary>
        public Tasks.Task<FilesInfoCompletedArgs> ListFilesAsync(string computerName, string folder)
        {
            return Call<FilesInfoCompletedArgs>("ListFiles", new SessionFileInfo(computerName, folder, null, false), source => new FilesInfoOperation(source, null));
        }
        /// <summary>
        /// Sends one request of the agent's file service through an operation made over a new
        /// task source; the operation completes the task with its reply.
        /// </summary>
        private Tasks.Task<T> Call<T>(string method, ICallbackRegistry request, Func<Tasks.TaskCompletionSource<T>, TypedRpcCall<T>> operation) where T : ICookieCallback, new()
        {
            var source = new Tasks.TaskCompletionSource<T>(Tasks.TaskCreationOptions.RunContinuationsAsynchronously);
            TypedRpcCall<T> call = operation(source);
            connection.Send(TransferSession.FileService, method, request, call.Response, call.Controller, call);
            return source.Task;
        }
        /// <summary>
        /// The callback takes an OperationResult, an ItemTypeInfoList and an IOperationResult. The
        /// task side is typed DrivesCompletedArgs.
        /// </summary>
        private class DrivesOperation : TypedRpcCall<DrivesCompletedArgs>
        {
            private System.Action<
            OperationResult, ItemTypeInfoList, IOperationResult> callback;
            private Tasks.TaskCompletionSource<DrivesCompletedArgs> completionSource;
            /// <summary>
            /// Callback form: the adapter builds its own TaskCompletionSource, so a Task exists
            /// even when the caller only supplied a callback. The cookie goes to the TypedRpcCall
            /// base.
            /// </summary>
            public DrivesOperation(
                System.Action<
                OperationResult, ItemTypeInfoList, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                // A TaskCompletionSource can be completed only once, so each adapter needs its
                // own. A shared one would make a second completion throw or report failure.
                completionSource = new Tasks.TaskCompletionSource<DrivesCompletedArgs>();
            }
            /// <summary>
            /// Task form: the caller owns the TaskCompletionSource and observes its Task. An empty
            /// lambda stands in for the callback, so on this path the field is never null.
            /// </summary>
            public DrivesOperation(
                Tasks.TaskCompletionSource<DrivesCompletedArgs> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, Data, operation) =>
                    {
                    }
                );
                // The supplied source is kept by reference, so the caller and this adapter hold
                // the same TaskCompletionSource and therefore the same Task.
                completionSource = taskCompletionSource;
            }
        }
        /// <summary>
        /// Same two-constructor pattern with an OperationResult and a FileStatInfo. The task type
        /// is FileInfoCompletedArgs.
        /// </summary>
        private class FileInfoOperation : TypedRpcCall<FileInfoCompletedArgs>
        {
            private System.Action<
            OperationResult, FileStatInfo, IOperationResult> callback;
            private Tasks.TaskCompletionSource<FileInfoCompletedArgs> completionSource;
            public FileInfoOperation(
                System.Action<
                OperationResult, FileStatInfo, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<FileInfoCompletedArgs>();
            }
            public FileInfoOperation(
                Tasks.TaskCompletionSource<FileInfoCompletedArgs> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, Data, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
        }
        /// <summary>
        /// Same pattern for a FileStatInfoList. The task type is FilesInfoCompletedArgs.
        /// </summary>
        private class FilesInfoOperation : TypedRpcCall<FilesInfoCompletedArgs>
        {
            private System.Action<
            OperationResult, FileStatInfoList, IOperationResult> callback;
            private Tasks.TaskCompletionSource<FilesInfoCompletedArgs> completionSource;
            public FilesInfoOperation(
                System.Action<
                OperationResult, FileStatInfoList, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<FilesInfoCompletedArgs>();
            }
            public FilesInfoOperation(
                Tasks.TaskCompletionSource<FilesInfoCompletedArgs> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, Data, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
            /// <summary>
            /// The reply, or the broker's failure (its error then becomes the Result), completes
            /// the call: the callback, then the task.
            /// </summary>
            public override void Reset()
            {
                if (Controller.Failed)
                    Response.Result = new OperationResult(Controller.ErrorCode, Controller.ErrorText);
                callback(Response.Result, Response.Data, Controller);
                completionSource.TrySetResult(Response);
            }
        }
        /// <summary>
        /// ResultOperation, ResultStatusOperation, ResultNotifyOperation, ResultSignalOperation and
        /// CompletionOperation share the callback type (OperationResult, IOperationResult). They
        /// differ only in task type: ResultArgs, ResultStatusArgs, ResultNotifyArgs,
        /// ResultSignalArgs and CompletionArgs.
        /// </summary>
        private class ResultOperation : TypedRpcCall<ResultArgs>
        {
            private System.Action<
            OperationResult, IOperationResult> callback;
            private Tasks.TaskCompletionSource<ResultArgs> completionSource;
            public ResultOperation(
                System.Action<
                OperationResult, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<ResultArgs>();
            }
            public ResultOperation(
                Tasks.TaskCompletionSource<ResultArgs> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
        }
        private class ResultStatusOperation : TypedRpcCall<ResultStatusArgs>
        {
            private System.Action<
            OperationResult, IOperationResult> callback;
            private Tasks.TaskCompletionSource<ResultStatusArgs> completionSource;
            public ResultStatusOperation(
                System.Action<
                OperationResult, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<ResultStatusArgs>();
            }
            public ResultStatusOperation(
                Tasks.TaskCompletionSource<ResultStatusArgs> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
        }
        private class ResultNotifyOperation : TypedRpcCall<ResultNotifyArgs>
        {
            private System.Action<
            OperationResult, IOperationResult> callback;
            private Tasks.TaskCompletionSource<ResultNotifyArgs> completionSource;
            public ResultNotifyOperation(
                System.Action<
                OperationResult, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<ResultNotifyArgs>();
            }
            public ResultNotifyOperation(
                Tasks.TaskCompletionSource<ResultNotifyArgs> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
        }
        private class ResultSignalOperation : TypedRpcCall<ResultSignalArgs>
        {
            private System.Action<
            OperationResult, IOperationResult> callback;
            private Tasks.TaskCompletionSource<ResultSignalArgs> completionSource;
            public ResultSignalOperation(
                System.Action<
                OperationResult, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<ResultSignalArgs>();
            }
            public ResultSignalOperation(
                Tasks.TaskCompletionSource<ResultSignalArgs> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
        }
        private class CompletionOperation : TypedRpcCall<CompletionArgs>
        {
            private System.Action<
            OperationResult, IOperationResult> callback;
            private Tasks.TaskCompletionSource<CompletionArgs> completionSource;
            public CompletionOperation(
                System.Action<
                OperationResult, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<CompletionArgs>();
            }
            public CompletionOperation(
                Tasks.TaskCompletionSource<CompletionArgs> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
        }
        /// <summary>
        /// The callback's int, long and string line up in order with DownloadResult's Handle, Size
        /// and Hash properties.
        /// </summary>
        private class DownloadOperation : TypedRpcCall<DownloadResult>
        {
            private System.Action<
            OperationResult, int, long, string, IOperationResult> callback;
            private Tasks.TaskCompletionSource<DownloadResult> completionSource;
            public DownloadOperation(
                System.Action<
                OperationResult, int, long, string, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<DownloadResult>();
            }
            public DownloadOperation(
                Tasks.TaskCompletionSource<DownloadResult> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, Handle, Size, Hash, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
            public override void Reset()
            {
                if (Controller.Failed)
                    Response.Result = new OperationResult(Controller.ErrorCode, Controller.ErrorText);
                callback(Response.Result, Response.Handle, Response.Size, Response.Hash, Controller);
                completionSource.TrySetResult(Response);
            }
        }
        /// <summary>
        /// The callback's int lines up with HandleResult.Handle, and the task result is
        /// HandleResult.
        /// </summary>
        private class HandleOperation : TypedRpcCall<HandleResult>
        {
            private System.Action<
            OperationResult, int, IOperationResult> callback;
            private Tasks.TaskCompletionSource<HandleResult> completionSource;
            public HandleOperation(
                System.Action<
                OperationResult, int, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<HandleResult>();
            }
            public HandleOperation(
                Tasks.TaskCompletionSource<HandleResult> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, Handle, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
        }
        /// <summary>
        /// The callback's ByteArray lines up with DataResult.Data.
        /// </summary>
        private class DataOperation : TypedRpcCall<DataResult>
        {
            private System.Action<
            OperationResult, ByteArray, IOperationResult> callback;
            private Tasks.TaskCompletionSource<DataResult> completionSource;
            public DataOperation(
                System.Action<
                OperationResult, ByteArray, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<DataResult>();
            }
            public DataOperation(
                Tasks.TaskCompletionSource<DataResult> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, Data, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
            public override void Reset()
            {
                if (Controller.Failed)
                    Response.Result = new OperationResult(Controller.ErrorCode, Controller.ErrorText);
                callback(Response.Result, Response.Data, Controller);
                completionSource.TrySetResult(Response);
            }
        }
        /// <summary>
        /// SimpleOperation and ValueOperation take the same callback type. Only the task type,
        /// SimpleResult or ValueResult, tells them apart.
        /// </summary>
        private class SimpleOperation : TypedRpcCall<SimpleResult>
        {
            private System.Action<
            OperationResult, IOperationResult> callback;
            private Tasks.TaskCompletionSource<SimpleResult> completionSource;
            public SimpleOperation(
                System.Action<
                OperationResult, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<SimpleResult>();
            }
            public SimpleOperation(
                Tasks.TaskCompletionSource<SimpleResult> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
            public override void Reset()
            {
                if (Controller.Failed)
                    Response.Result = new OperationResult(Controller.ErrorCode, Controller.ErrorText);
                callback(Response.Result, Controller);
                completionSource.TrySetResult(Response);
            }
        }
        private class ValueOperation : TypedRpcCall<ValueResult>
        {
            private System.Action<
            OperationResult, IOperationResult> callback;
            private Tasks.TaskCompletionSource<ValueResult> completionSource;
            public ValueOperation(
                System.Action<
                OperationResult, IOperationResult> callback,
                object cookie
            ) : base(cookie)
            {
                this.callback = callback;
                completionSource = new Tasks.TaskCompletionSource<ValueResult>();
            }
            public ValueOperation(
                Tasks.TaskCompletionSource<ValueResult> taskCompletionSource,
                object cookie
            ) : base(cookie)
            {
                callback = (
                    (Result, operation) =>
                    {
                    }
                );
                completionSource = taskCompletionSource;
            }
        }
    }
}

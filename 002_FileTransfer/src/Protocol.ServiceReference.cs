using System.Threading.Tasks;
using FileTransfer;

namespace OpiekunConsole.OpiekunTellefenServiceReference
{
    /// <summary>
    /// The agent's file service as StationDokanOperations calls it (TransferSession.Rpc gives
    /// CompletionAdapters).
    /// </summary>
    public interface IOpiekunTellefenService
    {
        Task<DownloadResult> DownloadFileAsync(string computerName, string fileName, bool debug);

        Task<DataResult> ReadFileAsync(BlobId blobId, long offset, int count);

        Task<FilesInfoCompletedArgs> ListFilesAsync(string computerName, string folder);
    }

    /// <summary>
    /// A downloaded file: Context is what the caller keeps of it (StationDokanOperations: a
    /// MemoryStream over the bytes).
    /// </summary>
    public class BlobId
    {
        public BlobId(object context)
        {
            Context = context;
        }

        public object Context { get; private set; }
    }

    public class DownloadResult
    {
        public OperationResult ResultCode { get; set; }

        public byte[] Blob { get; set; }
    }

    public class DataResult
    {
        public OperationResult ResultCode { get; set; }

        public BlobData Blob { get; set; }
    }

    public class BlobData
    {
        public int Count { get; set; }

        public byte[] Content { get; set; }
    }
}

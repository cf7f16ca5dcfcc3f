using System;

namespace FileTransfer
{
    /// <summary>
    /// The outcome of one agent operation: an ErrorCodes code (successCode on success) and its text.
    /// On the wire every result writes its fields in declaration order, nested types with their own
    /// Write; a Cookie (ICookieCallback) is a local correlation object and is never serialized.
    /// </summary>
    public class OperationResult : ICallbackRegistry
    {
        public OperationResult()
        {
        }

        public OperationResult(int code, string text)
        {
            Code = code;
            Text = text;
        }

        public OperationResult(IValueReader reader)
        {
            Read(reader);
        }

        public int Code { get; set; }

        public string Text { get; set; }

        public bool IsSuccess
        {
            get { return Code == ErrorCodes.successCode; }
        }

        public void Read(IValueReader reader)
        {
            Code = reader.ReadInt();
            Text = reader.ReadText();
        }

        public void Write(IValueReader writer)
        {
            writer.WriteInt(Code);
            writer.WriteText(Text);
        }
    }

    /// <summary>
    /// One entry of an agent's file list.
    /// </summary>
    public class FileStatInfo : IEventSubscriber
    {
        public string Name { get; set; }

        public bool IsDirectory { get; set; }

        public long Length { get; set; }

        public DateTime LastWriteTime { get; set; }

        public void Read(IValueReader reader, bool notify)
        {
            Name = reader.ReadString();
            IsDirectory = reader.ReadBool();
            Length = reader.ReadLong();
            LastWriteTime = DateTime.FromBinary(reader.ReadLong());
        }

        public void Write(IValueReader writer)
        {
            writer.WriteString(Name);
            writer.WriteBool(IsDirectory);
            writer.WriteLong(Length);
            writer.WriteLong(LastWriteTime.ToBinary());
        }
    }

    public class FileStatInfoList : ObjectArray<FileStatInfo>
    {
        public FileStatInfoList(FileStatInfo[] items) : base(items)
        {
        }

        public FileStatInfoList(IValueReader reader) : base(reader)
        {
        }
    }

    /// <summary>
    /// A folder's entries as the agent's ListFiles answers: its result, then the list.
    /// </summary>
    public class FilesInfoCompletedArgs : ICookieCallback
    {
        public object Cookie { get; set; }

        public OperationResult Result { get; set; }

        public FileStatInfoList Data { get; set; }

        public void Read(IValueReader reader)
        {
            Result = new OperationResult(reader);
            Data = new FileStatInfoList(reader);
        }

        public void Write(IValueReader writer)
        {
            Result.Write(writer);
            Data.Write(writer);
        }
    }

    // The types CompletionAdapters' operations name and nothing reads yet (TypedRpcCall<T> needs new()).
    public class ItemTypeInfoList { }
    public class CompletionArgs { }
    public class DrivesCompletedArgs { }
    public class FileInfoCompletedArgs { }
    public class ResultArgs { }
    public class ResultNotifyArgs { }
    public class ResultSignalArgs { }
    public class ResultStatusArgs { }
}

using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Carries the outcome of a download request: result, handle, total size and hash. Cookie is
    /// not a constructor argument and stays null until assigned.
    /// </summary>
    public class DownloadResult : ICookieCallback, ICallbackRegistry
    {
        private object cookie;
        private OperationResult result;
        private int handle;
        private long size;
        private string hash;
        public DownloadResult()
        {
        }
        /// <summary>
        /// Chains to the empty constructor, then assigns through the property setters, so each
        /// value goes through the same catch-log-rethrow path as later assignments.
        /// </summary>
        public DownloadResult(
            OperationResult result,
            int handle,
            long size,
            string hash
        ) : this()
        {
            this.Result = result;
            this.Handle = handle;
            this.Size = size;
            this.Hash = hash;
        }
        public object Cookie
        {
            get
            {
                try
                {
                    return cookie;
                }
                catch (System.Exception ex)
                {
                    // The exception and this instance go to ExceptionLogger.DoException. The bare throw
                    // then rethrows the same exception with its original stack trace.
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    cookie = value;
                }
                catch (System.Exception ex)
                {
                    // Setters pass ExceptionLogger.DoException the value being assigned as well.
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public OperationResult Result
        {
            get
            {
                try
                {
                    return result;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    result = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public int Handle
        {
            get
            {
                try
                {
                    return handle;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    handle = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        /// <summary>
        /// Size is a long, so lengths beyond int.MaxValue (2,147,483,647) fit, for example
        /// 5,000,000,000 bytes.
        /// </summary>
        public long Size
        {
            get
            {
                try
                {
                    return size;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    size = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public string Hash
        {
            get
            {
                try
                {
                    return hash;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    hash = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public void Read(IValueReader reader)
        {
            this.Result = new OperationResult(reader);
            this.Handle = reader.ReadInt();
            this.Size = reader.ReadLong();
            this.Hash = reader.ReadString();
        }
        public void Write(IValueReader writer)
        {
            this.Result.Write(writer);
            writer.WriteInt(this.Handle);
            writer.WriteLong(this.Size);
            writer.WriteString(this.Hash);
        }
    }
}

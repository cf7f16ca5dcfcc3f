using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Couples an OperationResult with a ByteArray payload. DataOperation's callback takes the same
    /// two values plus an IOperationResult.
    /// </summary>
    public class DataResult : ICookieCallback, ICallbackRegistry
    {
        private object cookie;
        private OperationResult result;
        private ByteArray data;
        public DataResult()
        {
        }
        /// <summary>
        /// Cookie is not a constructor argument and stays null until assigned afterwards.
        /// </summary>
        public DataResult(
            OperationResult result,
            ByteArray data
        ) : this()
        {
            this.Result = result;
            this.Data = data;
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
        /// <summary>
        /// Data is null on an instance made with the empty constructor, so readers must allow for a
        /// missing payload.
        /// </summary>
        public ByteArray Data
        {
            get
            {
                try
                {
                    return data;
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
                    data = value;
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
            this.Data = new ByteArray(reader);
        }
        public void Write(IValueReader writer)
        {
            this.Result.Write(writer);
            this.Data.Write(writer);
        }
    }
}

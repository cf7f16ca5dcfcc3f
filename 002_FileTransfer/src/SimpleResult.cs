using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Holds only an OperationResult and a Cookie. SimpleOperation's callback carries the same
    /// OperationResult plus an IOperationResult.
    /// </summary>
    public class SimpleResult : ICookieCallback, ICallbackRegistry
    {
        private object cookie;
        private OperationResult result;
        public SimpleResult()
        {
        }
        /// <summary>
        /// Only the result comes from the caller. The cookie is left null.
        /// </summary>
        public SimpleResult(
            OperationResult result
        ) : this()
        {
            this.Result = result;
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
        /// <summary>
        /// With the empty constructor this holds default(OperationResult).
        /// </summary>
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
        public void Read(IValueReader reader)
        {
            this.Result = new OperationResult(reader);
        }
        public void Write(IValueReader writer)
        {
            this.Result.Write(writer);
        }
    }
}

using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Has the same members as SimpleResult, an OperationResult plus Cookie. Because it is a
    /// separate type, ValueOperation's TypedRpcCall&lt;ValueResult&gt; is a different closed generic
    /// from SimpleOperation's TypedRpcCall&lt;SimpleResult&gt;.
    /// </summary>
    public class ValueResult : ICookieCallback, ICallbackRegistry
    {
        private object cookie;
        private OperationResult result;
        public ValueResult()
        {
        }
        /// <summary>
        /// Cookie is not set here and stays null until assigned.
        /// </summary>
        public ValueResult(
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

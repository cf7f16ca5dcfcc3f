using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Unlike the other result types, Result here is a plain bool rather than an OperationResult.
    /// Cookie is kept alongside it.
    /// </summary>
    public class BoolResult : ICookieCallback, ICallbackRegistry
    {
        private object cookie;
        private bool result;
        /// <summary>
        /// With this constructor Result is false and Cookie is null.
        /// </summary>
        public BoolResult()
        {
        }
        /// <summary>
        /// Only Result is set. Cookie stays null until assigned.
        /// </summary>
        public BoolResult(
            bool result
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
        public bool Result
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
            this.Result = reader.ReadBool();
        }
        public void Write(IValueReader writer)
        {
            writer.WriteBool(this.Result);
        }
    }
}

using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Like DataResult but without an OperationResult: just a ByteArray Result and a Cookie.
    /// </summary>
    public class ObjectResult : ICookieCallback, ICallbackRegistry
    {
        private object cookie;
        private ByteArray result;
        public ObjectResult()
        {
        }
        /// <summary>
        /// Cookie is not taken here and stays null until assigned.
        /// </summary>
        public ObjectResult(
            ByteArray result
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
        /// Null after the empty constructor.
        /// </summary>
        public ByteArray Result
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
            this.Result = new ByteArray(reader);
        }
        public void Write(IValueReader writer)
        {
            this.Result.Write(writer);
        }
    }
}

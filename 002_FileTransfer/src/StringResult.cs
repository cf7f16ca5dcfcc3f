using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Wraps a string Result together with a Cookie. Result may be null, and it is null after the
    /// empty constructor.
    /// </summary>
    public class StringResult : ICookieCallback, ICallbackRegistry
    {
        private object cookie;
        private string result;
        public StringResult()
        {
        }
        /// <summary>
        /// Stores the string as given, null or empty included. Cookie stays null.
        /// </summary>
        public StringResult(
            string result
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
        public string Result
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
            this.Result = reader.ReadString();
        }
        public void Write(IValueReader writer)
        {
            writer.WriteString(this.Result);
        }
    }
}

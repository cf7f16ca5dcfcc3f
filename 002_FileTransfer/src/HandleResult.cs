using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Pairs an OperationResult with an int handle. HandleOperation's callback takes the same two
    /// values plus an IOperationResult. Cookie stays null until set.
    /// </summary>
    public class HandleResult : ICookieCallback, ICallbackRegistry
    {
        private object cookie;
        private OperationResult result;
        private int handle;
        public HandleResult()
        {
        }
        /// <summary>
        /// Runs the empty constructor first, then sets Result and Handle through their setters.
        /// </summary>
        public HandleResult(
            OperationResult result,
            int handle
        ) : this()
        {
            this.Result = result;
            this.Handle = handle;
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
                    // The cookie is held as a plain object reference, so a value of any type can
                    // be stored.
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
        /// Handle is 0 when the empty constructor is used.
        /// </summary>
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
        public void Read(IValueReader reader)
        {
            this.Result = new OperationResult(reader);
            this.Handle = reader.ReadInt();
        }
        public void Write(IValueReader writer)
        {
            this.Result.Write(writer);
            writer.WriteInt(this.Handle);
        }
    }
}

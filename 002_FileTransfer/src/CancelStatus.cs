using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Pairs a handle with a canceled flag. Unlike the result types, it has no Cookie.
    /// </summary>
    public class CancelStatus : ICallbackRegistry
    {
        private int handle;
        private bool canceled;
        public CancelStatus()
        {
        }
        /// <summary>
        /// Handle is set before Canceled, both through their setters.
        /// </summary>
        public CancelStatus(
            int handle,
            bool canceled
        ) : this()
        {
            this.Handle = handle;
            this.Canceled = canceled;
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
        /// False by default, so an instance built with the empty constructor reports not canceled.
        /// </summary>
        public bool Canceled
        {
            get
            {
                try
                {
                    return canceled;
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
                    canceled = value;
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
            this.Handle = reader.ReadInt();
            this.Canceled = reader.ReadBool();
        }
        public void Write(IValueReader writer)
        {
            writer.WriteInt(this.Handle);
            writer.WriteBool(this.Canceled);
        }
    }
}

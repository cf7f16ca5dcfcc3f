using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Carries a ByteArray tagged with a handle and a long position. StreamSegment has the same
    /// handle and position, with a length instead of data.
    /// </summary>
    public class DataSegment : ICallbackRegistry
    {
        private int handle;
        private long position;
        private ByteArray data;
        public DataSegment()
        {
        }
        /// <summary>
        /// Runs the empty constructor, then assigns handle, position and data in that order through
        /// the setters.
        /// </summary>
        public DataSegment(
            int handle,
            long position,
            ByteArray data
        ) : this()
        {
            this.Handle = handle;
            this.Position = position;
            this.Data = data;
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
        /// A long position allows offsets beyond int.MaxValue, such as 4,294,967,296 at the start
        /// of the fifth gigabyte.
        /// </summary>
        public long Position
        {
            get
            {
                try
                {
                    return position;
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
                    position = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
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
            this.Handle = reader.ReadInt();
            this.Position = reader.ReadLong();
            this.Data = new ByteArray(reader);
        }
        public void Write(IValueReader writer)
        {
            writer.WriteInt(this.Handle);
            writer.WriteLong(this.Position);
            this.Data.Write(writer);
        }
    }
}

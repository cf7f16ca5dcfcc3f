using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Names a range by handle, position and length, without carrying bytes. DataSegment has a
    /// ByteArray where this has a length.
    /// </summary>
    public class StreamSegment : ICallbackRegistry
    {
        private int handle;
        private long position;
        private int length;
        public StreamSegment()
        {
        }
        /// <summary>
        /// Values are stored as given. No range check is made on position or length here.
        /// </summary>
        public StreamSegment(
            int handle,
            long position,
            int length
        ) : this()
        {
            this.Handle = handle;
            this.Position = position;
            this.Length = length;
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
        /// Position is a long, so offsets past 2 GB are representable, while Length is an int
        /// capped at 2,147,483,647. Example: Position 3,000,000,000 with Length 65,536 reaches
        /// offset 3,000,065,536.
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
        public int Length
        {
            get
            {
                try
                {
                    return length;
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
                    length = value;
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
            this.Length = reader.ReadInt();
        }
        public void Write(IValueReader writer)
        {
            writer.WriteInt(this.Handle);
            writer.WriteLong(this.Position);
            writer.WriteInt(this.Length);
        }
    }
}

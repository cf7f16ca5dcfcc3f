using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Width, height and quality are plain ints. Nothing here checks their range, so zero or
    /// negative values are stored unchanged.
    /// </summary>
    public class ImageOptions : ICallbackRegistry
    {
        private int width;
        private int height;
        private int quality;
        /// <summary>
        /// The empty constructor leaves all three at 0.
        /// </summary>
        public ImageOptions()
        {
        }
        /// <summary>
        /// Arguments are assigned through the setters in the order width, height, quality.
        /// </summary>
        public ImageOptions(
            int width,
            int height,
            int quality
        ) : this()
        {
            this.Width = width;
            this.Height = height;
            this.Quality = quality;
        }
        public int Width
        {
            get
            {
                try
                {
                    return width;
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
                    width = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public int Height
        {
            get
            {
                try
                {
                    return height;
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
                    height = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public int Quality
        {
            get
            {
                try
                {
                    return quality;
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
                    quality = value;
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
            this.Width = reader.ReadInt();
            this.Height = reader.ReadInt();
            this.Quality = reader.ReadInt();
        }
        public void Write(IValueReader writer)
        {
            writer.WriteInt(this.Width);
            writer.WriteInt(this.Height);
            writer.WriteInt(this.Quality);
        }
    }
}

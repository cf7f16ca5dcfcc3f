using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Describes one file within a session: session id, file name, hash and whether overriding is
    /// allowed. Unlike the result types, it has no Cookie.
    /// </summary>
    public class SessionFileInfo : ICallbackRegistry
    {
        private string sessionId;
        private string fileName;
        private string hash;
        private bool canOverride;
        public SessionFileInfo()
        {
        }
        /// <summary>
        /// Runs the empty constructor first, then assigns through the setters. Strings are stored
        /// as given, null included.
        /// </summary>
        public SessionFileInfo(
            string sessionId,
            string fileName,
            string hash,
            bool canOverride
        ) : this()
        {
            this.SessionId = sessionId;
            this.FileName = fileName;
            this.Hash = hash;
            this.CanOverride = canOverride;
        }
        /// <summary>
        /// An instance built with the empty constructor has null SessionId, FileName and Hash, and
        /// CanOverride is false.
        /// </summary>
        public string SessionId
        {
            get
            {
                try
                {
                    return sessionId;
                }
                catch (System.Exception ex)
                {
                    // Getter failures go to ExceptionLogger.DoException with this instance before the
                    // same exception is rethrown.
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    sessionId = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public string FileName
        {
            get
            {
                try
                {
                    return fileName;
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
                    fileName = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public string Hash
        {
            get
            {
                try
                {
                    return hash;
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
                    hash = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        /// <summary>
        /// Any instance that never sets this carries false.
        /// </summary>
        public bool CanOverride
        {
            get
            {
                try
                {
                    return canOverride;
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
                    canOverride = value;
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
            this.SessionId = reader.ReadString();
            this.FileName = reader.ReadString();
            this.Hash = reader.ReadString();
            this.CanOverride = reader.ReadBool();
        }
        public void Write(IValueReader writer)
        {
            writer.WriteString(this.SessionId);
            writer.WriteString(this.FileName);
            writer.WriteString(this.Hash);
            writer.WriteBool(this.CanOverride);
        }
    }
}

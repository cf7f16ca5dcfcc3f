using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    public partial struct DomainJoinInfo : IEventSubscriber
    {
        /// <summary>
        /// A struct, so assignment copies all five fields, and a property set on a copy leaves the
        /// original unchanged. default(DomainJoinInfo) has null strings and JoinType 0.
        /// </summary>
        private string computerName;
        private string domainOrWorkGroupName;
        private string userName;
        private string userDomain;
        /// <summary>
        /// JoinType is a byte, so it holds only 0 to 255.
        /// </summary>
        private byte joinType;
        /// <summary>
        /// After the reset, assigns the five values through their setters in declaration order.
        /// </summary>
        public DomainJoinInfo(
            string computerName,
            string domainOrWorkGroupName,
            string userName,
            string userDomain,
            byte joinType
        )
        {
            // A struct constructor must definitely assign every field before property setters or
            // methods can use this. Resetting this to the default value does that in one step;
            // without it the setters below would not compile.
            this = new DomainJoinInfo();
            this.ComputerName = computerName;
            this.DomainOrWorkGroupName = domainOrWorkGroupName;
            this.UserName = userName;
            this.UserDomain = userDomain;
            this.JoinType = joinType;
        }
        public DomainJoinInfo(
            IValueReader reader
        )
        {
            // Same reset, so Read can be called on this. The one-argument constructor passes check
            // as true.
            this = new DomainJoinInfo();
            Read(reader, true);
        }
        public DomainJoinInfo(
            IValueReader reader,
            bool check
        )
        {
            this = new DomainJoinInfo();
            Read(reader, check);
        }
        public string ComputerName
        {
            get
            {
                try
                {
                    return computerName;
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
                    computerName = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public string DomainOrWorkGroupName
        {
            get
            {
                try
                {
                    return domainOrWorkGroupName;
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
                    domainOrWorkGroupName = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public string UserName
        {
            get
            {
                try
                {
                    return userName;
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
                    userName = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public string UserDomain
        {
            get
            {
                try
                {
                    return userDomain;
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
                    userDomain = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public byte JoinType
        {
            get
            {
                try
                {
                    return joinType;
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
                    joinType = value;
                }
                catch (System.Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        public void Read(IValueReader reader, bool check)
        {
            this.ComputerName = reader.ReadString();
            this.DomainOrWorkGroupName = reader.ReadString();
            this.UserName = reader.ReadString();
            this.UserDomain = reader.ReadString();
            this.JoinType = reader.ReadByte();
        }
        public void Write(IValueReader writer)
        {
            writer.WriteString(this.ComputerName);
            writer.WriteString(this.DomainOrWorkGroupName);
            writer.WriteString(this.UserName);
            writer.WriteString(this.UserDomain);
            writer.WriteByte(this.JoinType);
        }
    }
}

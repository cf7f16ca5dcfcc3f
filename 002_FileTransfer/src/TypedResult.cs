using System;
using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Holds a single int ResultType and, unlike StringResult and BoolResult, no Cookie.
    /// </summary>
    public class TypedResult : ICallbackRegistry
    {
        private int resultType;
        /// <summary>
        /// ResultType is 0 when built with this constructor.
        /// </summary>
        public TypedResult()
        {
        }
        public TypedResult(
            int resultType
        ) : this()
        {
            this.ResultType = resultType;
        }
        public int ResultType
        {
            get
            {
                try
                {
                    return resultType;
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
                    resultType = value;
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
            this.ResultType = reader.ReadInt();
        }
        public void Write(IValueReader writer)
        {
            writer.WriteInt(this.ResultType);
        }
    }
}

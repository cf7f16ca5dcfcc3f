using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// All three constructors forward their arguments unchanged to
    /// ObjectArray&lt;DomainJoinInfo&gt;.
    /// </summary>
    public class DomainJoinInfoList : ObjectArray<DomainJoinInfo>
    {
        public DomainJoinInfoList(
            DomainJoinInfo[] reference
        ) : base(reference)
        {
        }
        public DomainJoinInfoList(
            IValueReader reader
        ) : base(reader)
        {
        }
        public DomainJoinInfoList(
            IValueReader reader,
            bool check
        ) : base(reader, check)
        {
        }
    }
}

using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Has no fields, so an instance carries nothing but its type.
    /// </summary>
    public class PlaceholderRequest : ICallbackRegistry
    {
        public PlaceholderRequest()
        {
        }
        public void Read(IValueReader reader)
        {
        }
        public void Write(IValueReader writer)
        {
        }
    }
}

using QuaroNor.Dto;
using Tasks = System.Threading.Tasks;
namespace FileTransfer
{
    /// <summary>
    /// Declares no fields, so an instance carries only its type.
    /// </summary>
    public class EmptyResult : ICallbackRegistry
    {
        public EmptyResult()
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

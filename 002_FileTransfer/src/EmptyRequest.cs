/*
 * A message class with no data and an empty constructor.
 */
namespace FileTransfer {
    public class EmptyRequest {
        public EmptyRequest() {
        }
    }
}

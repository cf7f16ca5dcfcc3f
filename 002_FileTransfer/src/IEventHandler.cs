/*
 * Contract for any handler that receives events of one type.
 */
namespace FileTransfer {
    public interface IEventHandler<TEvent> {
        void HandleEvent(TEvent @event);
    }
}

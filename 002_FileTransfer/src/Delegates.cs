/*
 * Declares internal event delegate signatures, each taking the sender object and its own
 * event-args type.
 */
namespace FileTransfer
{
	internal delegate void StatusEventHandler(object sender, StatusEventArgs e);

	internal delegate void RequestFailedEventHandler(object sender, RequestFailedEventArgs e);

	internal delegate void OperationEventHandler(object sender, OperationEventArgs e);

	internal delegate void ValuesEventHandler(object sender, ValuesEventArgs e);

	internal delegate void ProcessEventHandler(object sender, ProcessEventArgs e);
}

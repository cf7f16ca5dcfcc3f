/*
 * Defines int-backed enums for station changes, authentication, transfer outcomes, service state,
 * message priority, error kinds and transfer direction; four of the seven use 0 for None.
 */
namespace FileTransfer
{
	public enum StationChangeType : int
	{
		None = 0,
		Added = 1,
		Removed = 2,
		Changed = 3,
		Moved = 4,
	}

	public enum AuthenticationResult : int
	{
		None = 0,
		Succeeded = 1,
		Failed = 2,
		Denied = 3,
	}

	public enum TransferOutcome : int
	{
		None = 0,
		Completed = 1,
		Failed = 2,
		Canceled = 3,
		TimedOut = 4,
	}

	public enum ServiceState : int
	{
		/// <summary>
		/// Stopped is 0, so an unset ServiceState reads as Stopped.
		/// </summary>
		Stopped = 0,
		Running = 1,
		Unknown = 2,
	}

	public enum MessagePriority : int
	{
		Low = 0,
		Normal = 1,
		High = 2,
		Critical = 3,
	}

	public enum ErrorKind : int
	{
		None = 0,
		Unknown = 1,
		Timeout = 2,
		ConnectionLost = 3,
		AccessDenied = 4,
		NotFound = 5,
		InvalidData = 6,
		Canceled = 7,
		Internal = 8,
	}

	public enum TransferDirection : int
	{
		Upload = 0,
		Download = 1,
	}
}

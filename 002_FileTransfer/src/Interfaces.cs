/*
 * Declares the contracts for sending requests and moving values. IRequestHandler.Send takes a
 * command, an argument string, a callback registry, a cookie callback, an operation result and a
 * completion notifier in a single call. Registries and event subscribers serialize through
 * IValueReader in both directions, since it holds paired Read and Write methods for each value
 * type. IOperationResult and ICookieCallback each carry a settable Cookie object.
 */
using System;

namespace FileTransfer
{
	public interface ICallbackRegistry
	{
		void Read(IValueReader reader);

		/// <summary>
		/// Write is also typed as IValueReader because that one interface holds the Write methods.
		/// </summary>
		void Write(IValueReader writer);
	}

	public interface ICookieCallback : ICallbackRegistry
	{
		object Cookie { get; set; }
	}

	public interface IOperationResult
	{
		bool Canceled { get; }

		object Cookie { get; set; }

		int ErrorCode { get; }

		string ErrorText { get; }

		bool Failed { get; }

		void Reset();

		void Completed(Action<object> callback);

		void SetError(int code, string text);
	}

	public interface ICompletionNotifier
	{
		void Reset();
	}

	public interface IRequestHandler
	{
		void Invoke(object state = null);

		void Send(string command, string arguments, ICallbackRegistry registry, ICookieCallback callback, IOperationResult result, ICompletionNotifier notifier);
	}

	public interface IValueReader
	{
		/// <summary>
		/// Each Read method takes a consume flag that defaults to true when the caller omits it.
		/// </summary>
		bool ReadBool(bool consume = true);

		byte ReadByte(bool consume = true);

		float ReadFloat(bool consume = true);

		int ReadInt(bool consume = true);

		long ReadLong(bool consume = true);

		byte[] ReadBytes(bool consume = true);

		short ReadShort(bool consume = true);

		string ReadString(bool consume = true);

		string ReadText(bool consume = true);

		void WriteBool(bool value);

		void WriteByte(byte value);

		void WriteFloat(float value);

		void WriteInt(int value);

		void WriteLong(long value);

		void WriteBytes(byte[] value);

		void WriteShort(short value);

		void WriteString(string value);

		void WriteText(string value);
	}

	public interface IEventSubscriber
	{
		void Read(IValueReader reader, bool notify);

		void Write(IValueReader writer);
	}

	internal interface IAsyncOperation
	{
		ZProtoClient.ZProtoEvent Event { get; }

		DateTime StartTime { get; }

		void Cancel();

		void SetException(Exception ex);
	}

	public interface IRegistryAccessor
	{
		int GetVersion(string name);

		T Load<T>(string name);

		void Save(string name, object value, int version);
	}

	public interface IGenericHandler
	{
		void Add(object item);

		void Remove(object item);

		void Register<T>(T instance);

		/// <summary>
		/// The three Register overloads take an existing instance, a type with a parameterless
		/// constructor, or a configure action on a class type.
		/// </summary>
		void Register<T>() where T : new();

		void Register<T>(Action<T> configure) where T : class;

		/// <summary>
		/// Hands the message to every added handler of T.
		/// </summary>
		void ShowMessage<T>(T message);
	}
}

/*
 * Encodes and decodes one protocol message over NetMQ sockets, keeping one reusable object for
 * each message kind. Id selects the active kind, and TypeName turns it into the text of the first
 * frame. Fields is the one place that lists each kind's fields in wire order; Send runs it to
 * write them and Receive runs it to read them back. Receive finds Id by trying every MessageType
 * against the incoming text, then fills only that kind's object, so the other kinds keep whatever
 * values they already had. Content frames always travel after the fixed fields.
 */
using System;
using NetMQ;

namespace FileTransfer
{
    public class ZProtoMessage
    {
        private IReceivingSocket receivingSocket;
        private bool hasMore;
        private byte[] pendingFrame;
        private int pendingOffset;

        /// <summary>
        /// Every kind is created up front and the setters are private, so each property stays
        /// non-null for the life of the object. Send and Receive can therefore assign fields
        /// without null checks, and one instance can be reused across many messages.
        /// </summary>
        public ZProtoMessage()
        {
            this.Hello = new HelloMessage();
            this.Welcome = new WelcomeMessage();
            this.Reject = new RejectMessage();
            this.Nara = new NaraMessage();
            this.Ping = new PingMessage();
            this.Pong = new PongMessage();
            this.RpcCall = new RpcCallMessage();
            this.RpcResult = new RpcResultMessage();
            this.Subscribe = new SubscribeMessage();
            this.Subscribed = new SubscribedMessage();
            this.Publish = new PublishMessage();
            this.Event = new EventMessage();
            this.Error = new ErrorMessage();
            this.Down = new DownMessage();
        }

        public HelloMessage Hello { get; private set; }

        public WelcomeMessage Welcome { get; private set; }

        public RejectMessage Reject { get; private set; }

        public NaraMessage Nara { get; private set; }

        public PingMessage Ping { get; private set; }

        public PongMessage Pong { get; private set; }

        public RpcCallMessage RpcCall { get; private set; }

        public RpcResultMessage RpcResult { get; private set; }

        public SubscribeMessage Subscribe { get; private set; }

        public SubscribedMessage Subscribed { get; private set; }

        public PublishMessage Publish { get; private set; }

        public EventMessage Event { get; private set; }

        public ErrorMessage Error { get; private set; }

        public DownMessage Down { get; private set; }

        private byte[] body;

        public byte[] Body
        {
            get { return this.body; }
            // The setter stores a copy. Null becomes an empty array, and the existing buffer is
            // reused only when the lengths match: a 4-byte value over a 4-byte body is copied in
            // place, while a 6-byte value allocates a new array. The getter hands out the internal
            // array itself. Send and Receive never touch Body.
            set
            {
                if (value == null)
                {
                    this.body = new byte[0];
                    return;
                }

                if (this.body == null || this.body.Length != value.Length)
                    this.body = new byte[value.Length];

                Array.Copy(value, 0, this.body, 0, value.Length);
            }
        }

        /// <summary>
        /// Thrown by Receive when the first frame matches no MessageType; Id is left at 0 in that
        /// case.
        /// </summary>
        public class ProtocolException : Exception
        {
            public ProtocolException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// These properties hold no logic. Fields reads and writes them in declaration order, with
        /// Content last.
        /// </summary>
        public class HelloMessage
        {
            private string protocol;
            private ushort version;
            private byte role;
            private string appver;
            private string clientId;
            private string stationId;
            private string sessionId;
            private NetMQMessage content;

            public string Protocol
            {
                get { return this.protocol; }
                set { this.protocol = value; }
            }

            public ushort Version
            {
                get { return this.version; }
                set { this.version = value; }
            }

            public byte Role
            {
                get { return this.role; }
                set { this.role = value; }
            }

            public string Appver
            {
                get { return this.appver; }
                set { this.appver = value; }
            }

            public string ClientId
            {
                get { return this.clientId; }
                set { this.clientId = value; }
            }

            public string StationId
            {
                get { return this.stationId; }
                set { this.stationId = value; }
            }

            public string SessionId
            {
                get { return this.sessionId; }
                set { this.sessionId = value; }
            }

            public NetMQMessage Content
            {
                get { return this.content; }
                set { this.content = value; }
            }
        }

        /// <summary>
        /// On the wire, YourIp comes first and Content follows it.
        /// </summary>
        public class WelcomeMessage
        {
            private string yourIp;
            private NetMQMessage content;

            public string YourIp
            {
                get { return this.yourIp; }
                set { this.yourIp = value; }
            }

            public NetMQMessage Content
            {
                get { return this.content; }
                set { this.content = value; }
            }
        }

        public class RejectMessage
        {

            private NetMQMessage content;

            public NetMQMessage Content
            {
                get { return this.content; }
                set { this.content = value; }
            }
        }

        /// <summary>
        /// Nara, Ping, Pong and Down carry no fields and have no case in Fields, so on the wire
        /// each is only the type frame. Any extra frames received with them are dropped.
        /// </summary>
        public class NaraMessage
        {
        }

        public class PingMessage
        {
        }

        public class PongMessage
        {
        }

        /// <summary>
        /// RequestId is the first field of both RpcCall and RpcResult. This class does not pair a
        /// result with its call.
        /// </summary>
        public class RpcCallMessage
        {
            private string requestId;
            private string callerId;
            private string destinationId;
            private NetMQMessage content;

            public string RequestId
            {
                get { return this.requestId; }
                set { this.requestId = value; }
            }

            public string CallerId
            {
                get { return this.callerId; }
                set { this.callerId = value; }
            }

            public string DestinationId
            {
                get { return this.destinationId; }
                set { this.destinationId = value; }
            }

            public NetMQMessage Content
            {
                get { return this.content; }
                set { this.content = value; }
            }
        }

        public class RpcResultMessage
        {
            private string requestId;
            private ushort result;
            private NetMQMessage content;

            public string RequestId
            {
                get { return this.requestId; }
                set { this.requestId = value; }
            }

            public ushort Result
            {
                get { return this.result; }
                set { this.result = value; }
            }

            public NetMQMessage Content
            {
                get { return this.content; }
                set { this.content = value; }
            }
        }

        /// <summary>
        /// Subscribe and Subscribed carry only a topic and no Content, so frames after the topic
        /// are not kept on receipt.
        /// </summary>
        public class SubscribeMessage
        {
            private string topic;

            public string Topic
            {
                get { return this.topic; }
                set { this.topic = value; }
            }
        }

        public class SubscribedMessage
        {
            private string topic;

            public string Topic
            {
                get { return this.topic; }
                set { this.topic = value; }
            }
        }

        public class PublishMessage
        {
            private string publishId;
            private string topic;
            private NetMQMessage content;

            public string PublishId
            {
                get { return this.publishId; }
                set { this.publishId = value; }
            }

            public string Topic
            {
                get { return this.topic; }
                set { this.topic = value; }
            }

            public NetMQMessage Content
            {
                get { return this.content; }
                set { this.content = value; }
            }
        }

        public class EventMessage
        {
            private string stationId;
            private string publishId;
            private string topic;
            private NetMQMessage content;

            public string StationId
            {
                get { return this.stationId; }
                set { this.stationId = value; }
            }

            public string PublishId
            {
                get { return this.publishId; }
                set { this.publishId = value; }
            }

            public string Topic
            {
                get { return this.topic; }
                set { this.topic = value; }
            }

            public NetMQMessage Content
            {
                get { return this.content; }
                set { this.content = value; }
            }
        }

        /// <summary>
        /// ErrorCode goes through Short, ErrorReason through the Text pair, and Content comes last.
        /// </summary>
        public class ErrorMessage
        {
            private ushort errorCode;
            private string errorReason;
            private NetMQMessage content;

            public ushort ErrorCode
            {
                get { return this.errorCode; }
                set { this.errorCode = value; }
            }

            public string ErrorReason
            {
                get { return this.errorReason; }
                set { this.errorReason = value; }
            }

            public NetMQMessage Content
            {
                get { return this.content; }
                set { this.content = value; }
            }
        }

        public class DownMessage
        {

        }

        /// <summary>
        /// Defaults to 0, which is not a MessageType member. A new ZProtoMessage reports the fallback
        /// TypeName until Id is set.
        /// </summary>
        public MessageType Id { get; set; }

        /// <summary>
        /// Members start at 1 because Receive uses 0 as its not-found marker. A member with value 0
        /// would be indistinguishable from an unknown type and would always be rejected.
        /// </summary>
        public enum MessageType : int
        {
            Hello2 = 1,
            Welcome2 = 2,
            Reject2 = 3,
            Nara2 = 4,
            Ping2 = 5,
            Pong2 = 6,
            RpcCall2 = 7,
            RpcResult2 = 8,
            Subscribe2 = 9,
            Subscribed2 = 10,
            Publish2 = 11,
            Event2 = 12,
            Error2 = 13,
            Down2 = 14
        }

        public string TypeName
        {
            get
            {
                // Each member maps to its own fixed text, and Receive compares that text by exact
                // string equality. Two members must therefore never share a text, and changing one
                // changes which incoming frames Receive accepts for that kind.
                switch (this.Id)
                {
                    case MessageType.Hello2:
                        return @"""a3ca98a9-8c80-4f0b-97b2-3d5d9b2182aa""";
                    case MessageType.Welcome2:
                        return @"""06fb3153-6225-463b-a479-b44634e32874""";
                    case MessageType.Reject2:
                        return @"""5d2287d5-ecf5-4dc7-9746-088a10c20f11""";
                    case MessageType.Nara2:
                        return @"""a30da48f-70b9-49fe-a38a-777e43a4f4c7""";
                    case MessageType.Ping2:
                        return @"""9f5401a2-aa62-424f-b694-2f28ac75ce6d""";
                    case MessageType.Pong2:
                        return @"""37a32593-5a37-469d-9029-d05135d5427f""";
                    case MessageType.RpcCall2:
                        return @"""f40f19c7-8e12-44fb-8afa-9b3b57636c4f""";
                    case MessageType.RpcResult2:
                        return @"""6ce15881-a50c-4ea8-95b7-4777d342c49d""";
                    case MessageType.Subscribe2:
                        return @"""82e8ca8f-cc63-4524-b987-8675914295fd""";
                    case MessageType.Subscribed2:
                        return @"""0f3172d9-2c2d-4abf-97b3-eb89d2b7f5d5""";
                    case MessageType.Publish2:
                        return @"""17c96ff0-57c9-4fb9-8120-ef2f5689ec1a""";
                    case MessageType.Event2:
                        return @"""f84b170c-ebb0-402c-9e43-77242bdc0d25""";
                    case MessageType.Error2:
                        return @"""e696e994-ac8f-4a9e-ac68-e7574fa90e8d""";
                    case MessageType.Down2:
                        return @"""b55affd6-3624-4310-a1e1-c496526695c1""";
                }

                // Returned for 0 or any value outside the enum. Receive only tries enum members,
                // so an incoming frame carrying this text is rejected as unknown.
                return @"""b29353ef-34f3-42d2-a8e7-99ddb99ee0ce""";
            }
        }

        /// <summary>
        /// Sends the current kind: a frame with its TypeName text, one frame per field in
        /// declaration order (encoded as MessageFrame does), then its Content frames, if any.
        /// </summary>
        public void Send(IOutgoingSocket socket)
        {
            // A fresh message is built on each call, so nothing from an earlier Send carries over.
            // The type frame must be written first, because Receive reads it before any field.
            MessageFrame frame = new MessageFrame(new NetMQMessage());
            frame.WriteString(this.TypeName);
            this.Fields(frame, true);
            // Content frames appended by Fields are part of frame.Message, so they go out in this
            // same multipart send.
            socket.SendMultipartMessage(frame.Message);
        }

        /// <summary>
        /// Receives one message: its TypeName sets Id, and the fields fill that kind's properties.
        /// The frames left after the fields become its Content.
        /// </summary>
        public void Receive(IReceivingSocket socket)
        {
            // Blocks until a whole multipart message arrives.
            MessageFrame frame = new MessageFrame(socket.ReceiveMultipartMessage());
            string typeName = frame.ReadString();
            // 0 stands for no match so far.
            MessageType found = 0;
            // TypeName depends on Id, so the loop sets Id to each member in turn to get its text.
            // With 14 members that is 14 comparisons per message. The texts are distinct, so at
            // most one member can match.
            foreach (MessageType type in Enum.GetValues(typeof(MessageType)))
            {
                this.Id = type;
                if (this.TypeName == typeName)
                    found = type;
            }
            // The loop leaves Id at the last member tried, so it must be reset here. It becomes
            // the matched member, or 0 when nothing matched, before the throw.
            this.Id = found;
            if (found == 0)
                throw new ProtocolException("Unknown message type " + typeName);
            // Only the matched kind's object is overwritten. With Ping2, for example, nothing is
            // read and the remaining frames are dropped.
            this.Fields(frame, false);
        }

        /// <summary>
        /// Writes the current kind's fields, or reads them back into its properties.
        /// </summary>
        private void Fields(MessageFrame f, bool write)
        {
            // Writing and reading go through the same statements, so each kind's fields keep one
            // order in both directions. Inserting or reordering a line changes the wire format for
            // senders and receivers at once. Kinds without a case write and read nothing.
            switch (this.Id)
            {
                case MessageType.Hello2:
                    this.Hello.Protocol = Str(f, write, this.Hello.Protocol);
                    // There is no ushort helper, so the value goes through short and back. In the
                    // default unchecked context 65535 becomes -1 on the wire and -1 reads back as
                    // 65535, so every value round-trips.
                    this.Hello.Version = (ushort)Short(f, write, (short)this.Hello.Version);
                    this.Hello.Role = Byte(f, write, this.Hello.Role);
                    this.Hello.Appver = Str(f, write, this.Hello.Appver);
                    this.Hello.ClientId = Str(f, write, this.Hello.ClientId);
                    this.Hello.StationId = Str(f, write, this.Hello.StationId);
                    this.Hello.SessionId = Str(f, write, this.Hello.SessionId);
                    this.Hello.Content = Content(f, write, this.Hello.Content);
                    break;
                case MessageType.Welcome2:
                    this.Welcome.YourIp = Str(f, write, this.Welcome.YourIp);
                    this.Welcome.Content = Content(f, write, this.Welcome.Content);
                    break;
                case MessageType.Reject2:
                    this.Reject.Content = Content(f, write, this.Reject.Content);
                    break;
                case MessageType.RpcCall2:
                    this.RpcCall.RequestId = Str(f, write, this.RpcCall.RequestId);
                    this.RpcCall.CallerId = Str(f, write, this.RpcCall.CallerId);
                    this.RpcCall.DestinationId = Str(f, write, this.RpcCall.DestinationId);
                    this.RpcCall.Content = Content(f, write, this.RpcCall.Content);
                    break;
                case MessageType.RpcResult2:
                    this.RpcResult.RequestId = Str(f, write, this.RpcResult.RequestId);
                    this.RpcResult.Result = (ushort)Short(f, write, (short)this.RpcResult.Result);
                    this.RpcResult.Content = Content(f, write, this.RpcResult.Content);
                    break;
                case MessageType.Subscribe2:
                    this.Subscribe.Topic = Str(f, write, this.Subscribe.Topic);
                    break;
                case MessageType.Subscribed2:
                    this.Subscribed.Topic = Str(f, write, this.Subscribed.Topic);
                    break;
                case MessageType.Publish2:
                    this.Publish.PublishId = Str(f, write, this.Publish.PublishId);
                    this.Publish.Topic = Str(f, write, this.Publish.Topic);
                    this.Publish.Content = Content(f, write, this.Publish.Content);
                    break;
                case MessageType.Event2:
                    this.Event.StationId = Str(f, write, this.Event.StationId);
                    this.Event.PublishId = Str(f, write, this.Event.PublishId);
                    this.Event.Topic = Str(f, write, this.Event.Topic);
                    this.Event.Content = Content(f, write, this.Event.Content);
                    break;
                case MessageType.Error2:
                    this.Error.ErrorCode = (ushort)Short(f, write, (short)this.Error.ErrorCode);
                    // ErrorReason uses the Text pair rather than Str, so its encoding is whatever
                    // MessageFrame's WriteText and ReadText define. Both directions must keep
                    // using that pair.
                    if (write)
                        f.WriteText(this.Error.ErrorReason);
                    else
                        this.Error.ErrorReason = f.ReadText();
                    this.Error.Content = Content(f, write, this.Error.Content);
                    break;
            }
        }

        /// <summary>
        /// Each helper serves both directions. When reading it returns the decoded value; when
        /// writing it sends value and returns it unchanged, so the assignment in Fields leaves the
        /// property as it was.
        /// </summary>
        private static string Str(MessageFrame f, bool write, string value)
        {
            if (!write)
                return f.ReadString();
            f.WriteString(value);
            return value;
        }

        private static short Short(MessageFrame f, bool write, short value)
        {
            if (!write)
                return f.ReadShort();
            f.WriteShort(value);
            return value;
        }

        private static byte Byte(MessageFrame f, bool write, byte value)
        {
            if (!write)
                return f.ReadByte();
            f.WriteByte(value);
            return value;
        }

        /// <summary>
        /// Content is the last field of every kind that has one: its frames go after the others,
        /// and on receipt all remaining frames are the Content (null when there are none).
        /// </summary>
        private static NetMQMessage Content(MessageFrame f, bool write, NetMQMessage content)
        {
            // Returns the MessageFrame's own message object, not a copy, holding whatever frames
            // the earlier reads left. A message with nothing left after the fields gives null.
            if (!write)
                return f.Message.IsEmpty ? null : f.Message;
            // A null Content writes no frames, and neither does an empty one. Either way it reads
            // back as null on receipt, because Receive cannot tell the two apart.
            if (content != null)
                foreach (NetMQFrame part in content)
                    f.Message.Append(part);
            return content;
        }

    }

}

using System;
using NetMQ;

namespace FileTransfer
{
    /// <summary>
    /// One reusable instance of every message kind, with Id saying which one is current. Nothing
    /// here clears the others, so they keep whatever they last held.
    /// </summary>
    public class Message2
    {
        private IReceivingSocket receivingSocket;
        private bool hasMore;
        private byte[] pendingFrame;
        private int pendingOffset;

        /// <summary>
        /// Every sub-message is created up front. The kind properties are therefore never null and
        /// can be filled in place without allocating.
        /// </summary>
        public Message2()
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

        /// <summary>
        /// Null until Body is first assigned. After a null assignment it holds an empty array
        /// instead.
        /// </summary>
        private byte[] body;

        public byte[] Body
        {
            // Returns the stored array itself, so writing into the returned array changes Body.
            get { return this.body; }
            // Copies the bytes, so later changes to the caller's array do not reach Body. The
            // buffer is reused when the length matches: assigning 16 bytes twice keeps one array,
            // and then assigning 10 bytes allocates a new one.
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
        /// Carries only a message text, with no code or inner exception.
        /// </summary>
        public class ProtocolException : Exception
        {
            public ProtocolException(string message) : base(message)
            {
            }
        }

        public class HelloMessage
        {
            private string protocol;
            private ushort version;
            private byte role;
            private string appver;
            private string clientId;
            private string stationId;
            private string sessionId;
            /// <summary>
            /// Content is held by reference, so assigning it does not copy the frames. Changes made
            /// through the original NetMQMessage show up here too.
            /// </summary>
            private NetMQMessage content;

            public string Protocol
            {
                get { return this.protocol; }
                set { this.protocol = value; }
            }

            /// <summary>
            /// A ushort, so the version ranges from 0 to 65535.
            /// </summary>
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
        /// Nara, Ping, Pong and Down carry no fields. Their kind is conveyed by Id alone.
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

            /// <summary>
            /// A ushort, so results range from 0 to 65535 and negative codes cannot be stored.
            /// </summary>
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

        public class ErrorMessage
        {
            private ushort errorCode;
            private string errorReason;
            private NetMQMessage content;

            /// <summary>
            /// A ushort, so codes range from 0 to 65535.
            /// </summary>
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
        /// Defaults to 0, which is not a MessageType member. A new Message2 reports the fallback
        /// TypeName until Id is set.
        /// </summary>
        public MessageType Id { get; set; }

        /// <summary>
        /// Values start at 1 and are given explicitly. Renumbering a member changes the int that Id
        /// holds for that kind.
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

        /// <summary>
        /// Each kind maps to a fixed string. The doubled quotes in the verbatim literals make the
        /// quote marks part of the value, so every result is an identifier wrapped in double
        /// quotes.
        /// </summary>
        public string TypeName
        {
            get
            {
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

                // Reached for any Id outside 1 to 14, including the default 0 and any int cast to
                // MessageType without a check.
                return @"""b29353ef-34f3-42d2-a8e7-99ddb99ee0ce""";
            }
        }

    }

}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NetMQ;
using NLog;
using QuaroNor.Console;
using QuaroNor.Dto;
using ZProto;

namespace FileTransfer
{
    /// <summary>
    /// The console's session with the router: the ZProto client whose steps say Hello with the
    /// session's ids, subscribe to the router's topics and turn its events into the program's
    /// messages (StationListChange, ScriptRequest, ApiSession.VersionEvent, ConnectionState).
    /// </summary>
    public class StationClient : ZProtoClient
    {
        /// <summary>
        /// The router's event topics: a station's status (Content: online as a bool), a server
        /// script (its text, then the restart flag), the settings version (an int).
        /// </summary>
        public const string StatusTopic = "status";
        public const string ScriptTopic = "script";
        public const string SettingsTopic = "settings";

        /// <summary>
        /// A call through the router fails when no answer came in this time.
        /// </summary>
        private static readonly TimeSpan CallTimeout = TimeSpan.FromSeconds(30);
        private static readonly Logger log = LogManager.GetCurrentClassLogger();
        private readonly IGenericHandler handler;
        private readonly string clientId;
        private readonly string sessionId;
        private readonly Dictionary<string, ApiCallTask<NetMQMessage>> calls = new Dictionary<string, ApiCallTask<NetMQMessage>>();
        private HashSet<string> topics = DefaultTopics();
        private ApiCallTask<NetMQMessage> calling;
        private int lastRequestId;
        private int lastPublishId;

        public StationClient(IGenericHandler handler, string clientId, string sessionId)
        {
            this.handler = handler;
            this.clientId = clientId;
            this.sessionId = sessionId;
        }

        /// <summary>
        /// Connects to the router at the first of the endpoints (';' separates several).
        /// </summary>
        public void Connect(string endpoints)
        {
            Start(endpoints.Split(';')[0]);
        }

        /// <summary>
        /// Calls a station's agent through the router: the request's frames (an RPC request
        /// envelope and its fields) go to it, the task ends with its answer's frames, or fails
        /// when the router cannot reach the station, the call times out or the connection ends.
        /// </summary>
        public Task<NetMQMessage> Call(string stationId, NetMQMessage request)
        {
            ApiCallTask<NetMQMessage> call = new ApiCallTask<NetMQMessage>(ZProtoEvent.SendRpcCall);
            Raise(ZProtoEvent.SendRpcCall, () =>
            {
                calling = call;
                frame.token = stationId;
                frame.payload = request;
            });
            return call.TaskCompletionSource.Task;
        }

        /// <summary>
        /// Sets the Hello's identity: this console of the organisation, in this session.
        /// </summary>
        protected override void SetHelloIdentity()
        {
            outbox.Hello.Protocol = "ZPROTO";
            outbox.Hello.Version = (ushort)ProtocolConstants.protocolVersion;
            outbox.Hello.Appver = typeof(StationClient).Assembly.GetName().Version.ToString();
            outbox.Hello.ClientId = clientId;
            outbox.Hello.StationId = string.Empty;
            outbox.Hello.SessionId = sessionId;
        }

        /// <summary>Connect: opens the socket to the router.</summary>
        protected override void OpenSocket() { Open(frame.address); }

        /// <summary>Connect: says Hello.</summary>
        protected override void SendHello() { Send(ZProtoMessage.MessageType.Hello2); }

        /// <summary>BadEndpoint: the router's address cannot be used.</summary>
        protected override void LogBadEndpoint() { log.Warn("Bad router endpoint {0}: {1}", frame.address, Reason); }

        /// <summary>Welcome: notes the address the router saw.</summary>
        protected override void LogWelcome() { log.Info("Connected to {0} as {1}", frame.address, frame.body); }

        /// <summary>Welcome: the program learns it is connected.</summary>
        protected override void ReportConnected() { handler.ShowMessage(new ConnectionState(true)); }

        /// <summary>Welcome: subscribes to the topics.</summary>
        protected override void SubscribeTopics()
        {
            foreach (string topic in topics)
            {
                outbox.Subscribe.Topic = topic;
                Send(ZProtoMessage.MessageType.Subscribe2);
            }
        }

        /// <summary>Reject: the router does not take this console.</summary>
        protected override void LogRejected() { log.Warn("The router at {0} refused this console", frame.address); }

        /// <summary>Closes the socket.</summary>
        protected override void CloseSocket() { Close(); }

        /// <summary>Expired: the router stopped answering.</summary>
        protected override void LogExpired() { log.Warn("The router at {0} stopped answering", frame.address); }

        /// <summary>The program learns the connection ended.</summary>
        protected override void ReportDisconnected()
        {
            if (IsConnected)
                handler.ShowMessage(new ConnectionState(false));
        }

        /// <summary>RpcCall: the console serves no calls, so the result says it failed.</summary>
        protected override void RefuseCall()
        {
            frame.flags = 1;
            frame.payload = null;
        }

        /// <summary>Sends the call's result.</summary>
        protected override void SendCallResult()
        {
            outbox.RpcResult.RequestId = frame.identity;
            outbox.RpcResult.Result = (ushort)frame.flags;
            outbox.RpcResult.Content = frame.payload;
            Send(ZProtoMessage.MessageType.RpcResult2);
        }

        /// <summary>RpcResult: completes its call.</summary>
        protected override void CompleteCall()
        {
            ApiCallTask<NetMQMessage> call;
            if (!calls.TryGetValue(frame.identity, out call))
                return;
            calls.Remove(frame.identity);
            Done(call);
            if (frame.flags == 0)
                call.TaskCompletionSource.TrySetResult(frame.payload);
            else
                call.SetException(new RpcException(ErrorCodes.failureCode, "The router could not reach the station"));
        }

        /// <summary>SendRpcCall: gives the call its id and keeps it until its result.</summary>
        protected override void RegisterCall()
        {
            frame.identity = (++lastRequestId).ToString();
            calls[frame.identity] = calling;
            Expect(calling);
        }

        /// <summary>SendRpcCall: sends it to the station.</summary>
        protected override void SendCallToStation()
        {
            outbox.RpcCall.RequestId = frame.identity;
            outbox.RpcCall.CallerId = sessionId;
            outbox.RpcCall.DestinationId = frame.token;
            outbox.RpcCall.Content = frame.payload;
            Send(ZProtoMessage.MessageType.RpcCall2);
        }

        /// <summary>Event: becomes the program's message for its topic.</summary>
        protected override void DeliverEvent()
        {
            MessageFrame content = new MessageFrame(frame.payload ?? new NetMQMessage());
            switch (frame.subject)
            {
                case StatusTopic:
                    StationItem station = new StationItem(new StationDto { Id = frame.sender }, null) { IsOnline = content.ReadBool() };
                    handler.ShowMessage(new StationListChange(StationChangeType.Changed, new List<StationItem> { station }));
                    break;
                case ScriptTopic:
                    handler.ShowMessage(new ScriptRequest(content.ReadText(), content.ReadBool()));
                    break;
                case SettingsTopic:
                    handler.ShowMessage(new ApiSession.VersionEvent(content.ReadInt()));
                    break;
            }
        }

        /// <summary>Subscribed: the router confirmed the topic.</summary>
        protected override void LogSubscribed() { log.Debug("Subscribed to {0}", frame.subject); }

        /// <summary>Subscribe: the topic is kept, so it is subscribed again after a reconnect.</summary>
        protected override void KeepTopic() { topics.Add(frame.subject); }

        /// <summary>Subscribes to the frame's topic.</summary>
        protected override void SendSubscribe()
        {
            outbox.Subscribe.Topic = frame.subject;
            Send(ZProtoMessage.MessageType.Subscribe2);
        }

        /// <summary>Publish: gives the message its id.</summary>
        protected override void NumberPublish() { frame.identity = (++lastPublishId).ToString(); }

        /// <summary>Sends the frame's message on its topic.</summary>
        protected override void SendPublish()
        {
            outbox.Publish.PublishId = frame.identity;
            outbox.Publish.Topic = frame.subject;
            outbox.Publish.Content = frame.payload;
            Send(ZProtoMessage.MessageType.Publish2);
        }

        /// <summary>CloseConnection: says goodbye to the router.</summary>
        protected override void SendDown()
        {
            if (IsConnected)
                Send(ZProtoMessage.MessageType.Down2);
        }

        /// <summary>The calls still waiting fail: the connection is gone.</summary>
        protected override void FailPendingCalls()
        {
            foreach (ApiCallTask<NetMQMessage> call in calls.Values)
            {
                Done(call);
                call.SetException(new RpcException(ErrorCodes.connectionCode, "Not connected to the router"));
            }
            calls.Clear();
        }

        /// <summary>Heartbeat: pings the router.</summary>
        protected override void SendPing() { Send(ZProtoMessage.MessageType.Ping2); }

        /// <summary>Heartbeat: the calls waiting longer than CallTimeout fail.</summary>
        protected override void ExpireCalls()
        {
            foreach (KeyValuePair<string, ApiCallTask<NetMQMessage>> call in calls.Where(pair => DateTime.UtcNow - pair.Value.StartTime > CallTimeout).ToList())
            {
                calls.Remove(call.Key);
                Done(call.Value);
                call.Value.SetException(new RpcException(ErrorCodes.timeoutCode, "Timeout"));
            }
        }

        /// <summary>Pong: the router is alive (the driver already restarted the expiry).</summary>
        protected override void LogPong() { log.Trace("Pong"); }

        /// <summary>Down: the router is going down.</summary>
        protected override void LogDown() { log.Warn("The router at {0} is going down", frame.address); }

        /// <summary>Error: the router reported an error.</summary>
        protected override void LogError() { log.Warn("Router error {0}: {1}", Status, Reason); }

        /// <summary>ResetToStart: back to the default topics.</summary>
        protected override void ResetTopics() { topics = DefaultTopics(); }

        /// <summary>Connect again after the connection was lost.</summary>
        protected override void LogReconnecting() { log.Info("Reconnecting to {0}", frame.address); }

        /// <summary>Expired while connecting: no Welcome came.</summary>
        protected override void LogNoWelcome() { log.Warn("No welcome from the router at {0}", frame.address); }

        /// <summary>An event with nothing to do in this state.</summary>
        protected override void IgnoreEvent()
        {
            if (Verbose)
                log.Trace("Event ignored: {0}", frame.signature);
        }

        private void Send(ZProtoMessage.MessageType id)
        {
            outbox.Id = id;
            outbox.Send(dealerSocket);
        }

        private static HashSet<string> DefaultTopics()
        {
            return new HashSet<string> { StatusTopic, ScriptTopic, SettingsTopic };
        }
    }
}

// Stand-in for the router that relays calls and events between consoles and agents (ZProto over
// NetMQ, the console's ZProtoMessage).
using System;
using System.Collections.Generic;
using System.Linq;
using FileTransfer;
using NetMQ;
using NetMQ.Sockets;
using QuaroNor.Dto;

namespace Server
{
    /// <summary>
    /// A router socket on tcp://127.0.0.1:PORT: Hello → Welcome (Reject for another organisation),
    /// Ping → Pong, Subscribe → Subscribed, RpcCall → the station's agent → RpcResult. Events go
    /// to the consoles subscribed to their topic; stdin commands make them (see Command).
    /// </summary>
    public class Router
    {
        private readonly Data data;
        private readonly Agent agent;
        private readonly Api api;
        private readonly RouterSocket socket = new RouterSocket();
        private readonly NetMQPoller poller;
        private readonly Dictionary<string, Peer> peers = new Dictionary<string, Peer>();
        private readonly HashSet<string> online;
        private int publishId;

        public Router(Data data, int port, Agent agent, Api api)
        {
            this.data = data;
            this.agent = agent;
            this.api = api;
            online = new HashSet<string>(data.OnlineStations ?? new List<string>());
            socket.Bind("tcp://127.0.0.1:" + port);
            socket.ReceiveReady += (sender, e) =>
            {
                NetMQMessage message = null;
                while (socket.TryReceiveMultipartMessage(ref message))
                    Receive(message);
            };
            poller = new NetMQPoller { socket };
            poller.RunAsync();
        }

        /// <summary>
        /// One command line from stdin:
        ///   status STATIONID online|offline   a station's status changes
        ///   script TEXT                      a server script ("\n" separates its lines)
        ///   restart TEXT                     the same, with the restart flag
        ///   settings                         the settings change: their version is raised and sent
        /// </summary>
        public void Command(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string argument = words.Length > 1 ? words[1] : "";
            poller.Run(() =>
            {
                switch (words[0])
                {
                    case "status":
                        string[] status = argument.Split(' ');
                        if (status.Length == 2 && Station(status[0]) != null)
                        {
                            if (status[1] == "online")
                                online.Add(status[0]);
                            else
                                online.Remove(status[0]);
                            foreach (Peer peer in peers.Values)
                                SendStatus(peer, status[0]);
                            return;
                        }
                        break;
                    case "script":
                    case "restart":
                        foreach (Peer peer in peers.Values)
                            Publish(peer, StationClient.ScriptTopic, null, f => { f.WriteText(argument.Replace("\\n", "\n")); f.WriteBool(words[0] == "restart"); });
                        return;
                    case "settings":
                        int version = api.Bump("settings");
                        foreach (Peer peer in peers.Values)
                            Publish(peer, StationClient.SettingsTopic, null, f => f.WriteInt(version));
                        return;
                }
                Program.Log("router: unknown command " + line);
            });
        }

        private void Receive(NetMQMessage message)
        {
            NetMQFrame identity = message.Pop();
            string key = identity.ConvertToString();
            var frames = new Frames(message);
            var m = new ZProtoMessage();
            try
            {
                m.Receive(frames);
            }
            catch (Exception ex)
            {
                Program.Log("router: bad message: " + ex.Message);
                return;
            }
            Program.Log("router " + key.GetHashCode().ToString("x8") + " " + m.Id);
            Peer peer;
            peers.TryGetValue(key, out peer);
            var reply = new ZProtoMessage();
            switch (m.Id)
            {
                case ZProtoMessage.MessageType.Hello2:
                    if (m.Hello.ClientId != data.Client.Id)
                    {
                        reply.Id = ZProtoMessage.MessageType.Reject2;
                        break;
                    }
                    peers[key] = new Peer(identity);
                    reply.Id = ZProtoMessage.MessageType.Welcome2;
                    reply.Welcome.YourIp = "127.0.0.1";
                    break;
                case ZProtoMessage.MessageType.Down2:
                    peers.Remove(key);
                    return;
                default:
                    if (peer == null)
                    {
                        reply.Id = ZProtoMessage.MessageType.Error2;
                        reply.Error.ErrorCode = 401;
                        reply.Error.ErrorReason = "Hello first";
                    }
                    else
                        Answer(peer, m, reply);
                    break;
            }
            Send(identity, reply);
            if (m.Id == ZProtoMessage.MessageType.Subscribe2 && m.Subscribe.Topic == StationClient.StatusTopic)
                foreach (StationDto station in Stations())
                    SendStatus(peer, station.Id);
        }

        private void Answer(Peer peer, ZProtoMessage m, ZProtoMessage reply)
        {
            switch (m.Id)
            {
                case ZProtoMessage.MessageType.Ping2:
                    reply.Id = ZProtoMessage.MessageType.Pong2;
                    break;
                case ZProtoMessage.MessageType.Subscribe2:
                    peer.Topics.Add(m.Subscribe.Topic);
                    reply.Id = ZProtoMessage.MessageType.Subscribed2;
                    reply.Subscribed.Topic = m.Subscribe.Topic;
                    break;
                case ZProtoMessage.MessageType.RpcCall2:
                    StationDto station = Station(m.RpcCall.DestinationId);
                    reply.Id = ZProtoMessage.MessageType.RpcResult2;
                    reply.RpcResult.RequestId = m.RpcCall.RequestId;
                    reply.RpcResult.Result = (ushort)(station == null || m.RpcCall.Content == null ? 1 : 0);
                    if (reply.RpcResult.Result == 0)
                        reply.RpcResult.Content = agent.Handle(station, m.RpcCall.Content);
                    break;
                default:
                    reply.Id = ZProtoMessage.MessageType.Error2;
                    reply.Error.ErrorCode = 400;
                    reply.Error.ErrorReason = "Unexpected " + m.Id;
                    break;
            }
        }

        private void SendStatus(Peer peer, string stationId)
        {
            Publish(peer, StationClient.StatusTopic, stationId, f => f.WriteBool(online.Contains(stationId)));
        }

        /// <summary>
        /// An Event on the topic to the peer when it subscribed to it; its Content is what
        /// write puts in.
        /// </summary>
        private void Publish(Peer peer, string topic, string stationId, Action<MessageFrame> write)
        {
            if (!peer.Topics.Contains(topic))
                return;
            var content = new MessageFrame(new NetMQMessage());
            write(content);
            var m = new ZProtoMessage { Id = ZProtoMessage.MessageType.Event2 };
            m.Event.StationId = stationId ?? "";
            m.Event.PublishId = (++publishId).ToString();
            m.Event.Topic = topic;
            m.Event.Content = content.Message;
            Send(peer.Identity, m);
        }

        private void Send(NetMQFrame identity, ZProtoMessage m)
        {
            var frames = new Frames(new NetMQMessage());
            m.Send(frames);
            frames.Message.Push(identity);
            socket.SendMultipartMessage(frames.Message);
            Program.Log("router " + identity.ConvertToString().GetHashCode().ToString("x8") + " <- " + m.Id + (m.Id == ZProtoMessage.MessageType.Event2 ? " " + m.Event.Topic + " " + m.Event.StationId : ""));
        }

        private IEnumerable<StationDto> Stations()
        {
            return data.StationGroups.SelectMany(group => group.SubItems ?? new List<StationDto>());
        }

        private StationDto Station(string id)
        {
            return Stations().FirstOrDefault(station => station.Id == id);
        }

        private class Peer
        {
            public Peer(NetMQFrame identity)
            {
                Identity = identity;
            }

            public NetMQFrame Identity { get; private set; }

            public HashSet<string> Topics { get; } = new HashSet<string>();
        }

        /// <summary>
        /// The frames of one message as the socket ZProtoMessage reads from or writes to (a router
        /// socket's messages carry the peer's identity first, which ZProtoMessage does not know).
        /// </summary>
        private sealed class Frames : IReceivingSocket, IOutgoingSocket
        {
            public Frames(NetMQMessage message)
            {
                Message = message;
            }

            public NetMQMessage Message { get; private set; }

            public bool TryReceive(ref Msg msg, TimeSpan timeout)
            {
                if (Message.IsEmpty)
                    return false;
                byte[] bytes = Message.Pop().ToByteArray();
                msg.Close();
                msg.InitGC(bytes, bytes.Length);
                if (!Message.IsEmpty)
                    msg.SetFlags(MsgFlags.More);
                return true;
            }

            public bool TrySend(ref Msg msg, TimeSpan timeout, bool more)
            {
                Message.Append(msg.CloneData());
                return true;
            }
        }
    }
}

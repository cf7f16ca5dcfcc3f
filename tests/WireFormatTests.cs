using System;
using System.IO;
using System.Linq;
using System.Text;
using FileTransfer;
using NetMQ;
using NetMQ.Sockets;
using Xunit;

namespace Tests
{
    public class WireFormatTests
    {
        /// <summary>
        /// Writes append frames to a fresh message, and reads take them from the front.
        /// </summary>
        private static MessageFrame NewFrame()
        {
            return new MessageFrame(new NetMQMessage());
        }

        /// <summary>
        /// Writes value, reads it into fresh, and checks that every frame was read.
        /// </summary>
        private static T RoundTrip<T>(ICallbackRegistry value, T fresh) where T : ICallbackRegistry
        {
            MessageFrame frame = NewFrame();
            value.Write(frame);
            fresh.Read(frame);
            // An empty message proves the reader took exactly what the writer wrote. A field left
            // over would shift every later value.
            Assert.True(frame.Message.IsEmpty);
            return fresh;
        }

        /// <summary>
        /// These types are read back through a constructor or Read taking a reader, not into a
        /// prepared instance.
        /// </summary>
        private static T RoundTrip<T>(IEventSubscriber value, Func<IValueReader, T> read)
        {
            MessageFrame frame = NewFrame();
            value.Write(frame);
            T back = read(frame);
            Assert.True(frame.Message.IsEmpty);
            return back;
        }

        private static void SameResult(OperationResult expected, OperationResult actual)
        {
            Assert.Equal(expected.Code, actual.Code);
            Assert.Equal(expected.Text, actual.Text);
        }

        [Fact]
        public void CallbackRegistryTypesRoundTrip()
        {
            var ok = new OperationResult(ErrorCodes.successCode, "fine");
            // Polish letters and an em dash check that text is not limited to ASCII.
            var bad = new OperationResult(ErrorCodes.failureCode, "zażółć — failed");
            // 0, 1, 254 and 255 cover both ends of the byte range.
            var bytes = new ByteArray(new byte[] { 0, 1, 254, 255 });

            OperationResult result = RoundTrip(bad, new OperationResult());
            SameResult(bad, result);
            Assert.False(result.IsSuccess);
            Assert.True(RoundTrip(ok, new OperationResult()).IsSuccess);

            var data = RoundTrip(new DataResult(bad, bytes), new DataResult());
            SameResult(bad, data.Result);
            Assert.Equal(bytes.Items, data.Data.Items);
            // An empty byte array must still write its count and read back as empty, not null.
            Assert.Empty(RoundTrip(new DataResult(ok, new ByteArray(new byte[0])), new DataResult()).Data.Items);

            // 5000000000 is past int.MaxValue (2147483647), so Position must travel as a 64-bit
            // value.
            var segment = RoundTrip(new DataSegment(7, 5000000000L, bytes), new DataSegment());
            Assert.Equal(new object[] { 7, 5000000000L }, new object[] { segment.Handle, segment.Position });
            Assert.Equal(bytes.Items, segment.Data.Items);

            var download = RoundTrip(new DownloadResult(ok, 3, 123456789012L, "abc"), new DownloadResult());
            SameResult(ok, download.Result);
            Assert.Equal(new object[] { 3, 123456789012L, "abc" }, new object[] { download.Handle, download.Size, download.Hash });

            var result2 = RoundTrip(new HandleResult(bad, -4), new HandleResult());
            SameResult(bad, result2.Result);
            Assert.Equal(-4, result2.Handle);
            SameResult(bad, RoundTrip(new SimpleResult(bad), new SimpleResult()).Result);
            SameResult(ok, RoundTrip(new ValueResult(ok), new ValueResult()).Result);
            Assert.Equal(bytes.Items, RoundTrip(new ObjectResult(bytes), new ObjectResult()).Result.Items);

            Assert.True(RoundTrip(new BoolResult(true), new BoolResult()).Result);
            Assert.Equal("ścieżka\\plik.txt", RoundTrip(new StringResult("ścieżka\\plik.txt"), new StringResult()).Result);
            Assert.Equal(-17, RoundTrip(new TypedResult(-17), new TypedResult()).ResultType);

            var cancel = RoundTrip(new CancelStatus(9, true), new CancelStatus());
            Assert.Equal(new object[] { 9, true }, new object[] { cancel.Handle, cancel.Canceled });
            var image = RoundTrip(new ImageOptions(1920, 1080, 75), new ImageOptions());
            Assert.Equal(new[] { 1920, 1080, 75 }, new[] { image.Width, image.Height, image.Quality });
            var stream = RoundTrip(new StreamSegment(2, 1L << 40, 65536), new StreamSegment());
            Assert.Equal(new object[] { 2, 1L << 40, 65536 }, new object[] { stream.Handle, stream.Position, stream.Length });
            var session = RoundTrip(new SessionFileInfo("s1", "a.txt", "h", true), new SessionFileInfo());
            Assert.Equal(new object[] { "s1", "a.txt", "h", true }, new object[] { session.SessionId, session.FileName, session.Hash, session.CanOverride });

            // RequestEnvelope has no empty constructor. Its null fields must all be overwritten by
            // Read.
            var request = RoundTrip(new RequestEnvelope("Files", "42", "ReadFile"), new RequestEnvelope(null, null, null));
            Assert.Equal(new[] { "Files", "42", "ReadFile" }, new[] { request.ServiceName, request.RequestId, request.MethodName });
            var response = RoundTrip(new ResponseEnvelope("42", true, ErrorCodes.timeoutCode, "too late"), new ResponseEnvelope());
            Assert.Equal(new object[] { "42", true, ErrorCodes.timeoutCode, "too late" }, new object[] { response.RequestId, response.Failed, response.ErrorCode, response.ErrorText });

            RoundTrip(new EmptyResult(), new EmptyResult());
            RoundTrip(new PlaceholderRequest(), new PlaceholderRequest());
        }

        [Fact]
        public void EventSubscriberTypesRoundTrip()
        {
            var identity = new ClientIdentity("client-1");
            // Assert.Equal compares a new instance with the original, so these types need value
            // equality.
            Assert.Equal(identity, RoundTrip(identity, r => new ClientIdentity(r)));
            var info = new ChangesetInfo(12, "changes", "DELETE FROM t");
            Assert.Equal(info, RoundTrip(info, r => new ChangesetInfo(r, true)));
            // int.MaxValue checks the top of an int field. The three strings must also keep their
            // order.
            var statistics = new ServerStatistics(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, int.MaxValue, "1.0", "Windows 10", "Windows 11");
            Assert.Equal(statistics, RoundTrip(statistics, r => new ServerStatistics(r)));
            var macs = new MacListEntry("00:11:22:33:44:55");
            Assert.Equal(macs, RoundTrip(macs, r => new MacListEntry(r)));
            var versions = new ClientFilesVersion("client-2", "a=1;b=2");
            Assert.Equal(versions, RoundTrip(versions, r => new ClientFilesVersion(r)));
            var record = new ClientRecord("client-3");
            Assert.Equal(record, RoundTrip(record, r => new ClientRecord(r)));
            var join = new DomainJoinInfo("PC-1", "WORKGROUP", "user", "DOMAIN", 3);
            Assert.Equal(join, RoundTrip(join, r => new DomainJoinInfo(r)));

            var detail = RoundTrip(new ChangesetDetail(5, "UPDATE t", new ByteArray(new byte[] { 9, 8, 7 })), r => new ChangesetDetail(r));
            Assert.Equal(5, detail.PrevVersion);
            Assert.Equal("UPDATE t", detail.SqlBefore);
            Assert.Equal(new byte[] { 9, 8, 7 }, detail.Changeset.Items);

            var when = new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            var file = new FileStatInfo { Name = "log.txt", IsDirectory = false, Length = 1234, LastWriteTime = when };
            var back = RoundTrip(file, r => { var f = new FileStatInfo(); f.Read(r, true); return f; });
            // DateTime equality ignores Kind, so Kind is compared separately to show UTC comes
            // back as UTC.
            Assert.Equal(new object[] { "log.txt", false, 1234L, when, DateTimeKind.Utc }, new object[] { back.Name, back.IsDirectory, back.Length, back.LastWriteTime, back.LastWriteTime.Kind });
        }

        [Fact]
        public void ListsRoundTripIncludingEmpty()
        {
            var identities = new[] { new ClientIdentity("a"), new ClientIdentity("b"), new ClientIdentity("c") };
            Assert.Equal(identities, RoundTrip(new ClientIdentityList(identities), r => new ClientIdentityList(r)).Items);
            Assert.Empty(RoundTrip(new ClientIdentityList(new ClientIdentity[0]), r => new ClientIdentityList(r)).Items);
            var joins = new[] { new DomainJoinInfo("PC", "WG", "u", "d", 1), new DomainJoinInfo("PC2", "WG", "v", "d", 2) };
            Assert.Equal(joins, RoundTrip(new DomainJoinInfoList(joins), r => new DomainJoinInfoList(r)).Items);
            var files = RoundTrip(new FileStatInfoList(new[] { new FileStatInfo { Name = "x", Length = 1 }, new FileStatInfo { Name = "dir", IsDirectory = true } }), r => new FileStatInfoList(r));
            Assert.Equal(new[] { "x", "dir" }, files.Items.Select(f => f.Name));
            Assert.True(files[1].IsDirectory);

            var flags = new[] { true, false, false, true, true };
            Assert.Equal(flags, RoundTrip(new BoolArray(flags), r => new BoolArray(r)).Items);
            Assert.Empty(RoundTrip(new BoolArray(new bool[0]), r => new BoolArray(r)).Items);
            // 300 elements make the count exceed one byte, and (byte)i wraps 256 to 0, 257 to 1,
            // and so on.
            var bytes = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            Assert.Equal(bytes, RoundTrip(new ByteArray(bytes), r => new ByteArray(r)).Items);
            Assert.Empty(RoundTrip(new ByteArray(new byte[0]), r => new ByteArray(r)).Items);

            // Two lists in a row stay aligned, the empty one first.
            MessageFrame frame = NewFrame();
            new ByteArray(new byte[0]).Write(frame);
            new BoolArray(new[] { true }).Write(frame);
            // The empty array must take only its own count frame, or BoolArray would start on the
            // wrong frame.
            Assert.Empty(new ByteArray(frame).Items);
            Assert.Equal(new[] { true }, new BoolArray(frame).Items);
        }

        [Fact]
        public void ArrayReadsRejectCorruptFrames()
        {
            MessageFrame negative = NewFrame();
            // A negative count is rejected before any element is read.
            negative.WriteInt(-1);
            Assert.Throws<InvalidDataException>(() => new ClientRecordList(negative));
            negative.WriteInt(-2);
            Assert.Throws<InvalidDataException>(() => new ByteArray(negative));

            MessageFrame mismatch = NewFrame();
            // The count says 3 booleans, but the data holds 2 bytes. That mismatch must throw
            // rather than pad or truncate.
            mismatch.WriteInt(3);
            mismatch.WriteBytes(new byte[2]);
            Assert.Throws<InvalidDataException>(() => new BoolArray(mismatch));

            MessageFrame shortList = NewFrame();
            // Running out of frames mid-list must throw InvalidDataException, not some other
            // exception type.
            shortList.WriteInt(2);
            shortList.WriteString("only one");
            Assert.Throws<InvalidDataException>(() => new MacListEntryList(shortList));
        }

        [Fact]
        public void MessageFrameEncodingsAndPeek()
        {
            MessageFrame frame = NewFrame();
            // Numbers are big-endian: 0x01020304 becomes bytes 01 02 03 04.
            frame.WriteInt(0x01020304);
            // -2 in two's complement is seven 0xFF bytes and then 0xFE.
            frame.WriteLong(-2);
            frame.WriteShort(0x0506);
            frame.WriteBool(true);
            frame.WriteByte(200);
            // 1.5f is 0x3FC00000 in IEEE 754 single precision, written high byte first.
            frame.WriteFloat(1.5f);
            frame.WriteString("żółw");
            // WriteString writes bare UTF-8. WriteText puts the UTF-8 byte-order mark EF BB BF in
            // front.
            frame.WriteText("żółw");
            frame.WriteBytes(new byte[] { 1, 2 });
            // A null string reads back as "" (see the ReadString below), so null cannot be told
            // apart from empty.
            frame.WriteString(null);

            Assert.Equal(new byte[] { 1, 2, 3, 4 }, frame.Message[0].ToByteArray());
            Assert.Equal(new byte[] { 255, 255, 255, 255, 255, 255, 255, 254 }, frame.Message[1].ToByteArray());
            Assert.Equal(new byte[] { 5, 6 }, frame.Message[2].ToByteArray());
            Assert.Equal(new byte[] { 1 }, frame.Message[3].ToByteArray());
            Assert.Equal(new byte[] { 0x3F, 0xC0, 0, 0 }, frame.Message[5].ToByteArray());
            Assert.Equal(Encoding.UTF8.GetBytes("żółw"), frame.Message[6].ToByteArray());
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }.Concat(Encoding.UTF8.GetBytes("żółw")), frame.Message[7].ToByteArray());

            // consume = false peeks: the same value again, and the frame stays.
            Assert.Equal(0x01020304, frame.ReadInt(false));
            Assert.Equal(0x01020304, frame.ReadInt(false));
            // Ten frames were written, and the peeks above removed none of them.
            Assert.Equal(10, frame.Message.FrameCount);
            Assert.Equal(0x01020304, frame.ReadInt());
            Assert.Equal(-2L, frame.ReadLong());
            Assert.Equal((short)0x0506, frame.ReadShort(false));
            Assert.Equal((short)0x0506, frame.ReadShort());
            Assert.True(frame.ReadBool());
            Assert.Equal((byte)200, frame.ReadByte());
            Assert.Equal(1.5f, frame.ReadFloat());
            Assert.Equal("żółw", frame.ReadString(false));
            Assert.Equal("żółw", frame.ReadString());
            Assert.Equal("żółw", frame.ReadText());
            Assert.Equal(new byte[] { 1, 2 }, frame.ReadBytes());
            Assert.Equal("", frame.ReadString());
            // Reading past the last frame throws InvalidDataException, even for a peek.
            Assert.Throws<InvalidDataException>(() => frame.ReadInt(false));
            Assert.Throws<InvalidDataException>(() => frame.ReadString());
        }

        [Fact]
        public void ZProtoMessageGoesOverSocketsAndBack()
        {
            using (var sender = new PairSocket())
            using (var receiver = new PairSocket())
            {
                receiver.Bind("inproc://wire-format-tests");
                sender.Connect("inproc://wire-format-tests");
                // One inbox serves every receive, so each Receive must overwrite the Id and body
                // left by the last.
                var inbox = new ZProtoMessage();

                var call = new ZProtoMessage { Id = ZProtoMessage.MessageType.RpcCall2 };
                call.RpcCall.RequestId = "r1";
                call.RpcCall.CallerId = "console";
                call.RpcCall.DestinationId = "station-7";
                call.RpcCall.Content = new NetMQMessage();
                call.RpcCall.Content.Append("payload");
                call.RpcCall.Content.Append(new byte[] { 0, 1, 2 });
                call.Send(sender);
                inbox.Receive(receiver);
                Assert.Equal(ZProtoMessage.MessageType.RpcCall2, inbox.Id);
                Assert.Equal(call.TypeName, inbox.TypeName);
                Assert.Equal(new[] { "r1", "console", "station-7" }, new[] { inbox.RpcCall.RequestId, inbox.RpcCall.CallerId, inbox.RpcCall.DestinationId });
                Assert.Equal(2, inbox.RpcCall.Content.FrameCount);
                Assert.Equal("payload", inbox.RpcCall.Content[0].ConvertToString());
                Assert.Equal(new byte[] { 0, 1, 2 }, inbox.RpcCall.Content[1].ToByteArray());

                var hello = new ZProtoMessage { Id = ZProtoMessage.MessageType.Hello2 };
                hello.Hello.Protocol = "ZPROTO";
                // 65535 is the top of a ushort, and Role must fit a byte, as the typed checks
                // below expect.
                hello.Hello.Version = 65535;
                hello.Hello.Role = 2;
                hello.Hello.Appver = "2.1";
                hello.Hello.ClientId = "c";
                hello.Hello.StationId = "s";
                hello.Hello.SessionId = "x";
                hello.Send(sender);
                inbox.Receive(receiver);
                Assert.Equal(ZProtoMessage.MessageType.Hello2, inbox.Id);
                var h = inbox.Hello;
                Assert.Equal(new object[] { "ZPROTO", (ushort)65535, (byte)2, "2.1", "c", "s", "x" }, new object[] { h.Protocol, h.Version, h.Role, h.Appver, h.ClientId, h.StationId, h.SessionId });
                // A Hello sent without Content reads back as null, not as an empty message.
                Assert.Null(h.Content);

                var error = new ZProtoMessage { Id = ZProtoMessage.MessageType.Error2 };
                error.Error.ErrorCode = 40000;
                error.Error.ErrorReason = "brak dostępu";
                error.Send(sender);
                // The Error and the Ping are sent back to back and must be received in that order.
                new ZProtoMessage { Id = ZProtoMessage.MessageType.Ping2 }.Send(sender);
                inbox.Receive(receiver);
                Assert.Equal(new object[] { ZProtoMessage.MessageType.Error2, (ushort)40000, "brak dostępu" }, new object[] { inbox.Id, inbox.Error.ErrorCode, inbox.Error.ErrorReason });
                inbox.Receive(receiver);
                Assert.Equal(ZProtoMessage.MessageType.Ping2, inbox.Id);

                // A frame that names no known message type makes Receive throw ProtocolException.
                sender.SendFrame("\"not-a-type\"");
                Assert.Throws<ZProtoMessage.ProtocolException>(() => inbox.Receive(receiver));
            }
        }
    }
}

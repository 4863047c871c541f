using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Dapper;
using Packets;
using ValdaRio.Framework;
using ValdaRio.Framework.Entities;
using Xunit;

namespace Back.Tests
{
    public class PacketTests
    {
        static readonly byte[] SessionKey = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();

        static QQClient SignedIn()
        {
            var client = new QQClient(new ValdaRioConfig());
            client.User = new QQUser(123456, "pw") { SessionKey = SessionKey };
            return client;
        }

        /// <summary>
        /// A packet as the server lays it out: header, version, command, sequence, QQ, three
        /// bytes, the encrypted body, tail.
        /// </summary>
        static byte[] ServerPacket(ushort command, ushort sequence, byte[] body)
        {
            return new ByteBuffer().Write((byte)0x02).Write((ushort)0x3625).Write(command).Write(sequence).Write(123456u)
                .Write(new byte[3]).Write(PacketCipher.Encrypt(body, SessionKey)).Write((byte)0x03).ToByteArray();
        }

        [Fact]
        public void TheCipherRoundTripsAndAWrongKeyGivesNull()
        {
            foreach (var length in new[] { 0, 1, 7, 16, 100 })
            {
                var data = Enumerable.Range(0, length).Select(i => (byte)(i * 7)).ToArray();
                var sealedData = PacketCipher.Encrypt(data, SessionKey);
                Assert.Equal(0, sealedData.Length % 8);
                Assert.Equal(data, PacketCipher.Decrypt(sealedData, SessionKey));
                Assert.Null(PacketCipher.Decrypt(sealedData, Enumerable.Reverse(SessionKey).ToArray()));
            }
            Assert.Null(PacketCipher.Decrypt(new byte[20], SessionKey));
            Assert.Null(PacketCipher.Decrypt(new byte[16], null));
        }

        [Fact]
        public void ARequestReadsBackThroughTheInboundLayout()
        {
            var client = SignedIn();
            var request = new ClientInfoRequest(client);
            var bytes = request.BuildPacket();

            Assert.Equal(0x0058, bytes[3] << 8 | bytes[4]);
            Assert.Equal(request.Sequence, bytes[5] << 8 | bytes[6]);
            var back = new NoOpResponse(client, null, bytes);
            Assert.Equal(request.Command, back.Command);
            Assert.Equal(request.Sequence, back.Sequence);
            Assert.Equal(request.BuildPayload(), back.Data);
        }

        [Fact]
        public void TheConnectionMatchesAReplyToItsRequestAndDropsADuplicate()
        {
            var client = SignedIn();
            using (var server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                var received = new List<PacketEventArgs<InboundPacket, PacketBase>>();
                var arrived = new SemaphoreSlim(0);
                var connection = new SocketConnection(client, AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                connection.Callback += (s, e) => { lock (received) received.Add(e); arrived.Release(); };
                Assert.True(connection.Connect((IPEndPoint)server.Client.LocalEndPoint));

                var request = new ClientInfoRequest(client);
                connection.SendPacket(request);
                IPEndPoint from = null;
                var sent = server.Receive(ref from);
                Assert.Equal(0x0058, sent[3] << 8 | sent[4]);

                // Data too short for a packet is passed over, and the reply after it still read.
                server.Send(new byte[10], 10, from);
                var time = new DateTime(2026, 12, 1, 8, 0, 0);
                var body = new ByteBuffer().Write((byte)0).Write(1u).Write(0x0100007Fu).Write((ushort)4000).Write((ushort)10).Write(time).ToByteArray();
                var reply = ServerPacket(0x0058, request.Sequence, body);
                server.Send(reply, reply.Length, from);
                Assert.True(arrived.Wait(5000));
                server.Send(reply, reply.Length, from);
                Thread.Sleep(200);
                var other = ServerPacket(0x0058, (ushort)(request.Sequence + 100), body);
                server.Send(other, other.Length, from);

                Assert.True(arrived.Wait(5000));
                Assert.False(arrived.Wait(300));
                var first = received[0];
                Assert.Same(request, first.outPacket);
                Assert.Same(first.inPacket, request.InPacket);
                Assert.Equal(time, ((KeepAliveReply)first.inPacket).ServerTime);
                Assert.Equal(time, client.User.ServerTime);
                Assert.Null(received[1].outPacket);
                connection.Disconnect();
            }
        }

        [Fact]
        public void AGroupPageRequestCarriesItsCursor()
        {
            var request = new ClusterNextRequest(SignedIn()) { ClusterId = 5, Next = 7 };
            Assert.Equal(new byte[] { 37, 0, 0, 0, 5, 0, 0, 0, 7 }, request.BuildPayload());
        }

        /// <summary>
        /// Friend fragments keep their text to 900 bytes, group chunks theirs with its 6 header
        /// bytes to 1000; faces are 7 bytes each.
        /// </summary>
        [Fact]
        public void AMessageIsSplitIntoFragmentsThatEachFitAPacket()
        {
            var client = SignedIn();
            var face = "<FONT color=\"#1\">2</FONT>";
            Assert.Equal(new byte[] { 2, 0, 4, 1, 0, 1, 162, 1, 0, 4, 0, 0, 2, (byte)'O', (byte)'K' },
                ChatMessage.BuildFragments(client, new[] { face, "OK" }, 1).Single());

            var text = new string('字', 700);
            Assert.Equal(new[] { 904, 906, 378 },
                ChatMessage.BuildFragments(client, Enumerable.Repeat(face, 10).Concat(new[] { text }).ToArray(), 1).Select(f => f.Length));
            Assert.Equal(new[] { 910, 906, 906, 306 },
                ChatMessage.BuildFragments(client, Enumerable.Repeat(face, 130).Concat(new[] { text }).ToArray(), 1).Select(f => f.Length));

            Assert.Equal(new[] { 1000, 1000, 525 },
                ClusterIM.BuildPackets(client, new[] { new string('a', 1000), "b" + new string('c', 1500) }, 1, false).Select(c => c.Length));
        }
    }
}

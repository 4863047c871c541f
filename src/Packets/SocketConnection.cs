/*
 * Manages one socket connection to a server: it connects asynchronously, keeps exactly one receive
 * posted at a time, and sends packets built by the caller. Each received packet's header byte
 * selects where the command and sequence are read from; these are matched against pending
 * requests, turned into an InboundPacket by the factory or builder, acknowledged if pushed,
 * checked against recent history for duplicates, and then raised through Callback. Sent requests
 * wait in a pending list with a deadline; a 100 ms timer resends expired ones and raises Resend
 * once their resends are used up. The pending list and the history list are shared between socket
 * callbacks and the timer, so both are only touched under lock(this).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
    internal sealed class SocketConnection
    {
        internal event EventHandler<PacketEventArgs<InboundPacket, PacketBase>> Callback;
        internal event EventHandler<PacketEventArgs<InboundPacket, PacketBase>> Resend;
        internal event ExceptionHandler CallbackException;

        private QQClient qqClient;
        private QQUser qqUser;
        /// <summary>
        /// Requests awaiting a reply, each with its own TimeOut and ResendCount; an entry leaves
        /// when a matching reply arrives, when it times out with no resends left, or when the list
        /// is trimmed.
        /// </summary>
        private List<PacketBase> callbacks = new List<PacketBase>();
        /// <summary>
        /// Seven-byte keys of packets already received, used to drop repeated copies.
        /// </summary>
        private List<byte[]> historyPackets = new List<byte[]>();
        private Socket receiver;
        private PacketFactory packetFactory;
        private PacketBuilder packetBuilder;
        private IPEndPoint server;
        /// <summary>
        /// One buffer reused by every read; the received bytes are copied out before the next read
        /// is posted.
        /// </summary>
        private byte[] Buffer;
        /// <summary>
        /// Set by ConnectCallback; ConnectCore waits on it for at most CONNECT_TIMEOUT.
        /// </summary>
        private AutoResetEvent receiveEvent = new AutoResetEvent(false);
        private Timer timer;

        public SocketConnection(QQClient c, AddressFamily a, SocketType s, ProtocolType p)
        {
            this.Buffer = new byte[TransferConstants.BufferLength];
            this.qqClient = c;
            this.qqUser = c.User;
            this.packetFactory = new PacketFactory(c);
            this.packetBuilder = new PacketBuilder(c);

            this.receiver = new Socket(a, s, p);

            // The resend timer runs from construction, before any connection exists.
            this.StartResend();
        }

        public IPEndPoint Server
        {
            get { return this.server; }
            set { this.server = value; }
        }

        public bool Connected
        {
            get
            {
                // Disconnect sets the socket to null, so afterwards this is false and sending and
                // receiving return early.
                if (this.receiver != null) return this.receiver.Connected;
                else return false;
            }
        }

        public bool Connect(IPEndPoint serverEndPoint)
        {
            return ConnectCore(serverEndPoint);
        }

        public bool ConnectCore(IPEndPoint serverEndPoint)
        {
            try
            {
                this.Server = serverEndPoint;
                // The socket goes along as async state so ConnectCallback can end the attempt on
                // it.
                IAsyncResult r = this.receiver.BeginConnect(serverEndPoint, new AsyncCallback(ConnectCallback), receiver);
                // A connect that completes at once (UDP) gets no callback under Mono; its result is
                // already known.
                if ((r.CompletedSynchronously || this.receiveEvent.WaitOne(Constant.CONNECT_TIMEOUT)) && Connected)
                {
                    // Posts the first read; from then on each completed read posts the next one.
                    this.ReceiveBuffer(receiver);
                    return true;
                }
            }
            catch (Exception e)
            {
                if (CallbackException != null) CallbackException(e);
                QQLog.Error(QQLog.SocketIO, e);
            }
            return false;
        }

        /// <summary>
        /// Ends the attempt, logging a failure, and signals the event either way; ConnectCore
        /// then reads the outcome from Connected.
        /// </summary>
        private void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                ((Socket)ar.AsyncState).EndConnect(ar);
            }
            catch (Exception e)
            {
                QQLog.Error(QQLog.SocketIO, e);
            }
            receiveEvent.Set();
        }

        private void ReceiveBuffer(Socket receive)
        {
            try
            {
                if (!Connected) return;
                Buffer.Initialize();
                receive.BeginReceive(Buffer, 0, Buffer.Length, SocketFlags.None, new AsyncCallback(CompleteReceive), receive);
            }
            catch (Exception e)
            {
                QQLog.Error(QQLog.SocketIO, e);
            }
        }

        private void CompleteReceive(IAsyncResult ar)
        {
            byte[] receive;
            try
            {
                if (!Connected)
                {
                    return;
                }

                int n = receiver.EndReceive(ar);
                // Data too short for a packet is ignored and the next read posted; only no data
                // over Tcp, the server closing the connection, ends the reads.
                if (n <= Command.CTCNET_COMMAND_LEN)
                {
                    if (n > 0 || qqUser.IsUdp) ReceiveBuffer(receiver);
                    return;
                }
                if (n < Command.MIN_PACKET_LEN)
                {
                    QQLog.Write("Ignored illegal data : {0}", new object[1]);
                    ReceiveBuffer(receiver);
                    return;
                }

                if (qqUser.IsUdp)
                {
                    // The data is copied out of the shared buffer because the next read, posted a
                    // few lines below, reuses that same buffer.
                    receive = Buffer.Take(n).ToArray();
                }
                else
                {
                    // Over Tcp the first 68 bytes of the read are dropped and only the rest is
                    // parsed.
                    receive = Buffer.Skip(68).Take(n - 68).ToArray();
                }

                ReceiveBuffer(receiver);
                byte h = receive[Command.PACKET_HEADER_OFFSET];
                StatusCode c;
                ushort s;
                switch (h)
                {
                    case Command.PACKET_HEADER_1:
                        {
                            // Command and sequence are big-endian, after the header byte and the
                            // version: bytes 3-6. Header 2 packets carry them two bytes later, at
                            // 5-8, after their length.
                            c = (StatusCode)(ushort)(receive[3] << 8 | receive[4]);
                            s = (ushort)(receive[Command.PACKET_SEQUENCE_1] << 8 | receive[Command.PACKET_SEQUENCE_2]);
                        };
                        break;
                    case Command.PACKET_HEADER_2:
                        {
                            c = (StatusCode)(ushort)(receive[5] << 8 | receive[6]);
                            s = (ushort)(receive[7] << 8 | receive[8]);
                        };
                        break;
                    default:
                        {
                            QQLog.Write("Received illegal packet header : {0:X2}", h.ToString("X2"));
                        };
                        return;
                }

                InboundPacket callback;
                PacketBase request;
                byte[] reply;

                lock (this)
                {
                    // Matches on header, command and sequence. The first match is removed, so a
                    // second reply with the same key finds no request and arrives with a null
                    // request.
                    request = callbacks.FirstOrDefault(sf => sf.Header == h && sf.Command == c && sf.Sequence == s);
                    if (request != null) callbacks.Remove(request);
                }

                switch (h)
                {
                    case Command.PACKET_HEADER_1:
                        {
                            // Header 1 packets are built by the factory with their matched
                            // request; header 2 packets are built by the builder from the command
                            // and bytes alone.
                            callback = packetFactory.CreatePacket(c, request, receive);
                        };
                        break;
                    case Command.PACKET_HEADER_2:
                        {
                            callback = packetBuilder.CreatePacket(c, receive);
                        };
                        break;
                    default: callback = null; break;
                }

                if (callback != null)
                {
                    if (callback.Data != null)
                    {
                        // The acknowledgement body is the first MIN_PACKET_LEN bytes of the packet
                        // data, or the whole data if it is shorter.
                        reply = callback.Data.Count() >= Command.MIN_PACKET_LEN ? callback.Data.Take(Command.MIN_PACKET_LEN).ToArray() : callback.Data;
                        // Pushed notices and messages are acknowledged with the same command and sequence
                        // before the duplicate check below, so every repeated copy is acknowledged
                        // too.
                        if ((ushort)c == Command.PUSH_NOTICE || (ushort)c == Command.PUSH_MESSAGE)
                        {
                            RawResponse response = new RawResponse(qqClient, c);
                            response.Sequence = s;
                            response.Reply = reply;
                            SendPacket(response);
                        }
                    }
                }
                // A packet already in history returns here, so it raises no Callback, although its
                // request was already removed above and any acknowledgement has already gone out.
                lock (this) /* Synchronized */
                {
                    switch (h)
                    {
                        case Command.PACKET_HEADER_1:
                            {
                                if (historyPackets.Exists(p => p[0] == receive[Command.PACKET_SEQUENCE_1] && p[1] == receive[Command.PACKET_SEQUENCE_2] && p[2] == receive[4] && p[3] == receive[5] && p[4] == receive[12] && p[5] == receive[13] && p[6] == receive[14])) return;

                                historyPackets.Add(new byte[] { 
                                        receive[Command.PACKET_SEQUENCE_1],
                                        receive[Command.PACKET_SEQUENCE_2],
                                        receive[4],
                                        receive[5],
                                        receive[12],
                                        receive[13],
                                        receive[14]
                                    });
                            };
                            break;
                        case Command.PACKET_HEADER_2:
                            {
                                if (historyPackets.Exists(p => p[0] == receive[Command.PACKET_SEQUENCE_1] && p[1] == receive[Command.PACKET_SEQUENCE_2] && p[2] == receive[6] && p[3] == receive[7] && p[4] == receive[16] && p[5] == receive[17] && p[6] == receive[18])) return;
                                historyPackets.Add(new byte[] { 
                                        receive[Command.PACKET_SEQUENCE_1],
                                        receive[Command.PACKET_SEQUENCE_2],
                                        receive[6],
                                        receive[7],
                                        receive[16],
                                        receive[17],
                                        receive[18]
                                    });
                            };
                            break;
                        default:
                            {
                                QQLog.Write("History packets contains illegal packet header : {0:X2}", new object[1]);
                            };
                            return;
                    }
                    // Keeps the history bounded: when a 1001st key is added, the oldest 500 are
                    // dropped and 501 remain.
                    if (historyPackets.Count > 1000) historyPackets.RemoveRange(0, historyPackets.Count / 2);
                }
                // Links the reply and its request both ways before listeners see them.
                if (request != null && callback != null)
                {
                    callback.OutPacket = request;
                    request.InPacket = callback;
                }
                if (callback != null)
                {
                    try
                    {
                        // A failure here is only logged; the packet still goes to Callback.
                        callback.OnReset();
                    }
                    catch (Exception e)
                    {
                        QQLog.Write("process() {0} error occurred. {1}\r\n{2}", c, e.Message, Util.ToHex(callback.Data));
                    }
                }
                if (Callback != null)
                {
                    // The inbound packet can be null if the factory or builder returned none, and
                    // the request is null for unsolicited packets.
                    Callback(this, new PacketEventArgs<InboundPacket, PacketBase>(qqUser, callback, request));
                }
            }
            catch (Exception exx)
            {
                if (CallbackException != null)
                    CallbackException(exx);
                QQLog.Error(QQLog.SocketIO, exx);
            }
        }

        public void SendPacket(PacketBase p)
        {
            try
            {                
                if (!Connected) return;
                if (p == null) return;

                // Null output, or output shorter than MIN_PACKET_LEN, is logged below and not
                // sent.
                byte[] b = p.BuildPacket();
                if (b != null && b.Length >= Command.MIN_PACKET_LEN)
                {
                    // Packets for which SafeCast returns non-null are never tracked, so they get no
                    // reply matching, resend or timeout report. The others are registered before
                    // they go out, so a reply that is back before CompleteSend runs finds them.
                    if (RawResponseCaster.SafeCast(p) == null)
                    {
                        lock (this)
                        {
                            // A resend from ResendCallback passes the same instance, so it is not
                            // registered again and its deadline is not reset here; CompleteSend
                            // renews it after the send.
                            if (!callbacks.Contains(p))
                            {
                                p.TimeOut = DateTime.Now.AddMilliseconds(TransferConstants.TimeoutMs);
                                callbacks.Add(p);
                                // Trimming drops the oldest half without raising Resend: at 1001
                                // entries, 500 are removed and 501 remain.
                                if (callbacks.Count > 1000) callbacks.RemoveRange(0, callbacks.Count / 2);
                            }
                        }
                    }
                    // The packet travels as async state so CompleteSend can count its resends.
                    receiver.BeginSend(b, 0, b.Length, SocketFlags.None, new AsyncCallback(CompleteSend), p);
                }
                else
                {
                    QQLog.Write("Ignored illegal packet : {0}", Util.ToHex(b, ""));
                }
            }
            catch (Exception e)
            {
                if (CallbackException != null)
                {
                    CallbackException(e);
                }
                QQLog.Error(QQLog.SocketIO, e);
            }
        }
        private void CompleteSend(IAsyncResult ar)
        {
            try
            {
                if (!Connected) return;

                PacketBase packet = (PacketBase)ar.AsyncState;

                // Any exception from ending the send, including SocketException, skips the
                // bookkeeping below.
                int n = receiver.EndSend(ar);

                if (RawResponseCaster.SafeCast(packet) != null) return;

                // Records when the packet was last sent.
                packet.DateTime = DateTime.Now;

                // Every completed send of a tracked packet with resends left uses one up, the
                // first send included, and moves its deadline TimeoutMs from now.
                if (packet.ResendCount > 0)
                {
                    packet.ResendCount = packet.ResendCount - 1;
                    packet.TimeOut = DateTime.Now.AddMilliseconds(TransferConstants.TimeoutMs);
                }
            }
            catch (SocketException e)
            {
                QQLog.Error(QQLog.SocketIO, e);
            }
            catch (Exception ex)
            {
                if (CallbackException != null)
                    CallbackException(ex);
                QQLog.Error(QQLog.SocketIO, ex);
            }
        }
        public void Disconnect()
        {
            // The resend timer stops with the connection, and a socket that never connected is
            // released too.
            StopResend();
            if (this.receiver == null) return;

            ((IDisposable)this.receiver).Dispose();
            // With the socket gone, Connected is false, so later receive and send callbacks return
            // early.
            this.receiver = null;
        }
        private void StartResend()
        {
            StopResend();
            // Fires on a thread-pool thread after 100 ms and then every 100 ms; ticks that overlap
            // are serialised by the lock in ResendCallback.
            timer = new Timer(new TimerCallback(ResendCallback), null, 100, 100);
        }
        private void StopResend()
        {
            if (timer != null)
            {
                timer.Dispose();
            }
        }
        private void ResendCallback(object state)
        {
            try
            {
                lock (this) /* Synchronized */
                {
                    // Expired requests with resends left are sent again. Their count drops later
                    // in CompleteSend, not here; once the socket is no longer connected (a refused
                    // connection), nothing can be sent, so their resends are used up at once.
                    var toResend = callbacks.Where(c => c.ResendCount > 0 && c.TimeOut < DateTime.Now).ToList();
                    // SendPacket is called while this lock is held; the lock is re-entrant for the
                    // same thread, so its own lock(this) does not block.
                    toResend.ForEach(c => { if (Connected) SendPacket(c); else c.ResendCount = 0; });

                    // The matches are copied to a list first because the loop removes items from
                    // callbacks, which would break a live enumeration. Each expired request with
                    // no resends left is reported through Resend with a null inbound packet and
                    // then removed from the list.
                    var timedOut = callbacks.Where(c => c.ResendCount == 0 && c.TimeOut < DateTime.Now).ToList();
                    timedOut.ForEach(delegate(PacketBase c)
                    {
                        if (Resend != null)
                        {
                            Resend(this, new PacketEventArgs<InboundPacket, PacketBase>(qqUser, null, c));
                        }
                        callbacks.Remove(c);
                    });
                }
            }
            catch (Exception e)
            {
                QQLog.Error(QQLog.SocketIO, e);
            }
        }
    }
}

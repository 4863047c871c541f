/*
 * Uploads a local file to a cluster over a packet connection, then builds a byte array that
 * describes the uploaded file. The constructor looks for the file name in two mapped locations. A
 * hit in the first makes ReceiveFile return those bytes at once, after a leading byte, with no
 * network traffic. A hit in the second loads the file, hashes it with MD5 and prepares the
 * session. ReceiveFile connects, sends a FileInfoRequest and blocks on an AutoResetEvent while
 * OnPacketReceived follows the replies (a redirect, a status reply, acknowledgements driving block
 * uploads, a final reply). Either that final reply or OnConnectionFailed releases the wait, after
 * which ReceiveFile returns null or assembles the result from FileIndex, Server and the user's
 * key.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
    /// <summary>
    /// 代表一个用来进行文件传输的会话。
    /// </summary>
    internal sealed class FileTransferSession
    {
        /// <summary>
        /// The current connection. Connect replaces it on a redirect, and the packet handlers send
        /// on whatever it holds at that moment.
        /// </summary>
        private SocketConnection connection;
        /// <summary>
        /// MD5 of fileData, computed once in the constructor and sent in both the info request and
        /// the file offer.
        /// </summary>
        private byte[] fileMd5;
        /// <summary>
        /// Length of fileData cast to UInt32, sent in both the info request and the offer.
        /// </summary>
        private UInt32 fileSize;
        /// <summary>
        /// Set from the status reply. Comparing it with fileBuffer's Length decides which block
        /// request type the handlers send.
        /// </summary>
        private UInt32 blockSize;
        private Byte[] fileData;
        /// <summary>
        /// Next block number, starting from the field default of zero. Each block request takes the
        /// current value, and the field is then advanced by a pool constant.
        /// </summary>
        private UInt16 blockIndex;
        /// <summary>
        /// Outcome read by ReceiveFile after its wait. The constructor, OnConnectionFailed and the
        /// final reply each set it from a pool constant.
        /// </summary>
        private Boolean succeeded;
        /// <summary>
        /// Wraps fileData and is handed to the offer and to every block request.
        /// </summary>
        private ByteBuffer fileBuffer;
        /// <summary>
        /// Set only when the file is found in the first location. Its presence makes ReceiveFile
        /// skip the network entirely.
        /// </summary>
        private Byte[] cachedData;
        /// <summary>
        /// Created anew on each ReceiveFile call. The failure handler and the final-reply case
        /// signal it to end the wait.
        /// </summary>
        private AutoResetEvent resetEvent;
        private QQClient qqClient;
        private QQUser user;
        private UInt32 clusterId;
        private String fileName;
        private Byte[] key1;
        private Byte[] sessionKey;
        /// <summary>
        /// Taken from the redirect reply and used both for the second connection and, as raw bytes
        /// and a formatted number, in the result.
        /// </summary>
        private IPAddress server;
        /// <summary>
        /// Server-side ID from the status reply, written into the result both as raw bytes and as a
        /// formatted string.
        /// </summary>
        private UInt32 fileIndex;

        /// <summary>
        /// 初始化此会话。
        /// </summary>
        /// <param name="c">指定运行此会话的QQClient。</param>
        /// <param name="d">指定群ID。</param>
        /// <param name="e">你要传输的文件名称。</param>
        public FileTransferSession(QQClient c, UInt32 d, String e)
        {
            // The name is stored before either lookup, so it is set even when neither location
            // holds the file.
            this.FileName = e;
            String o = Path.Combine(Util.MapPath(StringResolver.GetString(325753),
                                                 ConstantPool.GetInt32(11188) != 0),
                              e);
            // The first location takes priority. Returning here leaves client, user and session
            // key unset, and ReceiveFile's cached path uses none of them.
            if (File.Exists(o))
            {
                this.cachedData = File.ReadAllBytes(o);
                return;
            }
            String o2 = Path.Combine(Util.MapPath(StringResolver.GetString(54826),
                                                  ConstantPool.GetInt32(11192) != 0), e);
            // If neither location has the file, fileData stays null and ReceiveFile returns null
            // before connecting.
            if (!File.Exists(o2)) return;
            this.fileData = File.ReadAllBytes(o2);
            this.fileMd5 = MD5.Create()
                              .ComputeHash(
                                   this.fileData);
            this.fileSize =
                (UInt32) this.fileData.Length;
            this.fileBuffer =
                new ByteBuffer(this.fileData);
            this.succeeded = ConstantPool.GetInt32(11196) != 0;
            this.client = c;
            this.User = c.User;
            this.ClusterId = d;
            // Random session key whose length comes from the pool. The same key goes into both the
            // info request and the offer.
            this.SessionKey = Util.GenerateRandomBytes(ConstantPool.GetInt32(11200));
        }
        public AutoResetEvent reset
        {
            get { return this.resetEvent; }
            private set { this.resetEvent = value; }
        }

        /// <summary>
        /// 获取或设置当前传输会话所使用的QQClient。
        /// </summary>
        public QQClient client
        {
            get { return this.qqClient; }
            set { this.qqClient = value; }
        }

        /// <summary>
        /// 获取或设置当前传输会话的创建者信息。
        /// </summary>
        public QQUser User
        {
            get { return this.user; }
            set { this.user = value; }
        }

        /// <summary>
        /// 获取或设置当前传输会话目的的群ID。
        /// </summary>
        public UInt32 ClusterId
        {
            get { return this.clusterId; }
            set { this.clusterId = value; }
        }

        /// <summary>
        /// 获取或设置当前传输会话所传输的文件名称。
        /// </summary>
        public String FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        /// <summary>
        /// 获取或设置当前传输会话的key1。
        /// </summary>
        public Byte[] x00d1key1
        {
            get { return this.key1; }
            set { this.key1 = value; }
        }

        /// <summary>
        /// 获取或设置当前传输会话分配到的会话密钥。
        /// </summary>
        public Byte[] SessionKey
        {
            get { return this.sessionKey; }
            set { this.sessionKey = value; }
        }

        /// <summary>
        /// 获取或设置当前传输会话分配到的服务器地址。
        /// </summary>
        public IPAddress Server
        {
            get { return this.server; }
            set { this.server = value; }
        }

        /// <summary>
        /// 获取当前文件在服务器上的文件ID。
        /// </summary>
        public UInt32 FileIndex
        {
            get { return this.fileIndex; }
            private set { this.fileIndex = value; }
        }

        /// <summary>
        /// 启动文件传输会话。
        /// </summary>
        /// <param name="timeout">超时值，单位为毫秒。</param>
        /// <returns>包含完整封包信息的字节数组对象。</returns>
        public Byte[] ReceiveFile(Int32 timeout)
        {
            // A cached file needs no upload: its bytes are returned immediately, with no
            // connection and no wait, so timeout plays no part.
            if (this.cachedData != null)
            {
                return new ByteBuffer().Write((Byte) ConstantPool.GetInt32(10985))
                                       .WriteBlob(this.cachedData)
                                       .ToByteArray();
            }
            // Also returns null when the loaded file is shorter than a minimum length from the
            // pool, before any connection is opened.
            if (this.fileData == null ||
                this.fileData.Length < ConstantPool.GetInt32(10989))
                return null;
            // Created before connecting so that either handler can signal it once replies or
            // failures arrive on the connection.
            this.reset = new AutoResetEvent(ConstantPool.GetInt32(10993) != 0);
            // The first endpoint comes from a DNS lookup of a resolved host name, picking one of
            // the returned addresses by a pool index.
            this.Connect(
                 new IPEndPoint(Dns.GetHostAddresses(StringResolver.GetString(325653))[ConstantPool.GetInt32(10997)],
                                ConstantPool.GetInt32(11001)));
            SocketConnection sock = this.connection;
            FileInfoRequest p =
                new FileInfoRequest
                    (this.client);
            p.ClusterId = this.ClusterId;
            p.SessionKey = this.SessionKey;
            p.Md5 = this.fileMd5;
            p.FileSize = this.fileSize;
            p.FileName = this.FileName;
            sock.SendPacket(p);
            // Returns on a signal or when the timeout elapses. After a timeout, succeeded still
            // holds whatever value the constructor gave it.
            this.reset.WaitOne(timeout);
            // The transfer is over, whatever its outcome, so its connection and event are released.
            this.connection.Disconnect();
            this.reset.Close();
            if (!this.succeeded) return null;
            // The type byte has a default value and switches to another when the name ends with a
            // particular suffix. It is later written into two of the padding arrays.
            Byte fileType = (Byte) ConstantPool.GetInt32(11005);
            if (this.FileName.EndsWith(StringResolver.GetString(32983),
                                       (StringComparison) ConstantPool.GetInt32(11009)))
            {
                fileType = (Byte) ConstantPool.GetInt32(11013);
            }
            // Built in a fixed order: header, name blob, tail, FileIndex, tail, server address,
            // padded type byte, key blob, padded type byte, index and address as formatted
            // strings, trailer, raw key, name, final byte.
            ByteBuffer result = new ByteBuffer();
            Byte[] header = new Byte[ConstantPool.GetInt32(11017)];
            ConstantPool.FillArray(header, 11021);
            result.Write(header);
            result.WriteBlob(Encoding.UTF8.GetBytes(this.FileName));
            Byte[] nameTail = new Byte[ConstantPool.GetInt32(11026)];
            // Only two positions of this tail are assigned. The rest stay zero.
            nameTail[ConstantPool.GetInt32(11030)] = (Byte) ConstantPool.GetInt32(11034);
            nameTail[ConstantPool.GetInt32(11038)] = (Byte) ConstantPool.GetInt32(11042);
            result.Write(nameTail);
            result.Write(this.FileIndex);
            Byte[] indexTail = new Byte[ConstantPool.GetInt32(11046)];
            indexTail[ConstantPool.GetInt32(11050)] = (Byte) ConstantPool.GetInt32(11054);
            indexTail[ConstantPool.GetInt32(11058)] = (Byte) ConstantPool.GetInt32(11062);
            result.Write(indexTail);
            // GetAddressBytes yields 4 bytes for IPv4 and 16 for IPv6, so the result's length
            // follows the server's address family.
            result.Write(this.Server.GetAddressBytes());
            Byte[] serverTail = new Byte[ConstantPool.GetInt32(11066)];
            ConstantPool.FillArray(serverTail, 11070);
            serverTail[ConstantPool.GetInt32(11083)] = fileType;
            result.Write(serverTail);
            // The user's key appears twice: here through WriteBlob, and again written raw near the
            // end.
            result.WriteBlob(this.User.x00d1key1);
            Byte[] keyTail = new Byte[ConstantPool.GetInt32(11087)];
            ConstantPool.FillArray(keyTail, 11091);
            keyTail[ConstantPool.GetInt32(11115)] = fileType;
            result.Write(keyTail);
            UInt32 index = this.FileIndex;
            result.WriteString(index.ToString(StringResolver.GetString(325711)));
            // The address bytes are read as a UInt32 at a pool offset in the machine's byte order,
            // then formatted with the same pattern as the index.
            UInt32 address = BitConverter.ToUInt32(this.Server.GetAddressBytes(), ConstantPool.GetInt32(11119));
            result.WriteString(address.ToString(StringResolver.GetString(325711)));
            Byte[] trailer = new Byte[ConstantPool.GetInt32(11123)];
            ConstantPool.FillArray(trailer, 11127);
            result.Write(trailer);
            result.Write(this.User.x00d1key1);
            result.WriteString(this.FileName);
            result.Write((Byte) ConstantPool.GetInt32(11136));
            return result.ToByteArray();
        }

        /// <summary>
        /// Builds a SocketConnection with socket parameters from the pool and subscribes both
        /// handlers before connecting, so replies and resend failures on the new connection reach
        /// this session.
        /// </summary>
        private void Connect(IPEndPoint c)
        {
            // A redirect replaces the connection, so the one it came on is closed first.
            if (this.connection != null) this.connection.Disconnect();
            this.connection =
                new SocketConnection(this.client, (AddressFamily) ConstantPool.GetInt32(11140),
                                     (SocketType) ConstantPool.GetInt32(11144),
                                     (ProtocolType) ConstantPool.GetInt32(11148));
            this.connection.Callback +=
                new EventHandler<PacketEventArgs<InboundPacket, PacketBase>>(this.OnPacketReceived);
            // The Resend event is routed to OnConnectionFailed, which ends the session.
            this.connection.Resend +=
                new EventHandler<PacketEventArgs<InboundPacket, PacketBase>>(this.OnConnectionFailed);
            this.connection.Connect(c);
        }

        /// <summary>
        /// Sets succeeded from a pool constant and signals the event, releasing ReceiveFile's wait
        /// early.
        /// </summary>
        private void OnConnectionFailed(Object c, PacketEventArgs<InboundPacket, PacketBase> d)
        {
            this.succeeded = ConstantPool.GetInt32(11152) != 0;
            this.reset.Set();
        }

        /// <summary>
        /// Dispatches on the reply command minus a pool base, so the handled commands are four
        /// consecutive codes and any other command is ignored. For example, base plus 2 falls into
        /// case 2 and sends one more block request.
        /// </summary>
        private void OnPacketReceived(Object c, PacketEventArgs<InboundPacket, PacketBase> d)
        {
            StatusCode command = d.inPacket.Command;
            switch ((UInt16) command - ConstantPool.GetInt32(11156))
            {
                // Redirect: one of the reply's IPs becomes Server, Connect switches to it, and the
                // file offer then goes out with the same MD5, size, name and session key as the
                // info request.
                case 0:
                {
                    MenuRecord record = MenuRecordCaster.SafeCast(d.inPacket);
                    this.Server = record.IPs[ConstantPool.GetInt32(11160)];
                    this.Connect(
                         new IPEndPoint(this.Server, ConstantPool.GetInt32(11164)));
                    SocketConnection sock = this.connection;
                    FileOfferRequest offer =
                        new FileOfferRequest(this.client, this.fileBuffer);
                    offer.ClusterId = this.ClusterId;
                    offer.FileName = this.FileName;
                    offer.FileSize = this.fileSize;
                    offer.Md5 = this.fileMd5;
                    offer.SessionKey = this.SessionKey;
                    sock.SendPacket(offer);
                    break;
                }
                // The status reply supplies FileIndex and blockSize before the first block is
                // sent. Later block requests reuse both values.
                case 1:
                {
                    TransferStatusResponse status = ObjectAsTransferStatusResponse.TryCast(d.inPacket);
                    this.FileIndex = status.FileIndex;
                    this.blockSize =
                        status.BlockSize;
                    // The buffer's Length against blockSize picks the request type. With Length
                    // 1000 and blockSize 512, a FileBlockRequest carrying the block size is sent;
                    // with blockSize 2000, a FileDataBlockRequest is sent instead.
                    if (this.fileBuffer.Length > this.blockSize)
                    {
                        FileBlockRequest blockRequest =
                            new FileBlockRequest(this.client,
                                                 this.fileBuffer);
                        UInt16 index = this.blockIndex;
                        this.blockIndex = (UInt16) (index + ConstantPool.GetInt32(11168));
                        blockRequest.BlockIndex = index;
                        blockRequest.BlockSize = this.blockSize;
                        blockRequest.FileIndex = this.FileIndex;
                        this.connection.SendPacket(blockRequest);
                        break;
                    }
                    FileDataBlockRequest dataRequest =
                        new FileDataBlockRequest(this.client, this.fileBuffer);
                    UInt16 dataIndex = this.blockIndex;
                    this.blockIndex = (UInt16) (dataIndex + ConstantPool.GetInt32(11172));
                    dataRequest.BlockIndex = dataIndex;
                    dataRequest.FileIndex = this.FileIndex;
                    this.connection.SendPacket(dataRequest);
                    break;
                }
                // Each acknowledgement sends exactly one further request with the next blockIndex,
                // making the same choice as case 1 with the stored blockSize and FileIndex.
                case 2:
                {
                    if (this.fileBuffer.Length > this.blockSize)
                    {
                        FileBlockRequest blockRequest =
                            new FileBlockRequest(this.client, this.fileBuffer);
                        UInt16 index = this.blockIndex;
                        this.blockIndex = (UInt16) (index + ConstantPool.GetInt32(11176));
                        blockRequest.BlockIndex = index;
                        blockRequest.BlockSize = this.blockSize;
                        blockRequest.FileIndex = this.FileIndex;
                        this.connection.SendPacket(blockRequest);
                    }
                    else
                    {
                        FileDataBlockRequest dataRequest =
                            new FileDataBlockRequest(this.client, this.fileBuffer);
                        UInt16 index = this.blockIndex;
                        this.blockIndex = (UInt16) (index + ConstantPool.GetInt32(11180));
                        dataRequest.BlockIndex = index;
                        dataRequest.FileIndex = this.FileIndex;
                        this.connection.SendPacket(dataRequest);
                    }
                    break;
                }
                // The final reply sets succeeded and signals the event, letting ReceiveFile close
                // the connection and build the result.
                case 3:
                {
                    this.succeeded = ConstantPool.GetInt32(11184) != 0;
                    this.reset.Set();
                    break;
                }
            }
        }
    }
}

/*
 * Uploads one file from the Photo directory to a server named by the client's route reply, then
 * builds a packet describing it. The constructor loads the file, computes its MD5 hash and wraps
 * its bytes in a ByteBuffer. UploadFile sends the route request, connects over TCP on port 8080,
 * arms an asynchronous receive, sends the first chunk and blocks on an AutoResetEvent. Each
 * nonempty reply seen by OnReceive either sends the next chunk or, once nothing remains, marks the
 * session completed and signals the event.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Security.Cryptography;
using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
    internal sealed class UploadSession
    {
        private uint fileSize;
        private byte[] fileData;
        /// <summary>
        /// Counts SendNextChunk calls; only the value 0 matters, because it selects the short first
        /// chunk.
        /// </summary>
        private ushort chunkIndex;
        /// <summary>
        /// Written on the receive callback thread before the event is signalled, and read by
        /// UploadFile after WaitOne returns.
        /// </summary>
        private bool completed;
        private ByteBuffer fileBuffer;
        private Socket socket;

        private QQClient client;

        private QQUser user;

        // receive(command)
        private byte[] receiveBuffer;

        // controller
        private AutoResetEvent resetEvent;

        // server endpoint
        private IPAddress serverIP;

        // Token to Server
        private string userKey;

        // file name
        private string fileName;

        // SessionKey
        private byte[] x25Key;

        // File MD5
        private byte[] md5Hash;

        private uint qqNumber;
        /// <summary>
        /// When the file is missing the constructor returns before setting any field but
        /// receiveBuffer, so fileBuffer, client and FileName stay null.
        /// </summary>
        public UploadSession(QQClient qqClient, uint qq, string name)
        {
            receiveBuffer = new byte[2038];
            string photoDir = Util.MapPath("Photo", false);
            string photoPath = Path.Combine(photoDir, name);
            if (!File.Exists(photoPath))
            {
                return;
            }
            fileData = File.ReadAllBytes(photoPath);
            fileSize = (uint)fileData.Length;
            Md5Hash = MD5.Create().ComputeHash(fileData);
            fileBuffer = new ByteBuffer(fileData);
            completed = false;
            client = qqClient;
            user = qqClient.User;
            this.QQNumber = qq;
            FileName = name;
        }
        #region Property
        public AutoResetEvent reset
        {
            get { return resetEvent; }
            set { resetEvent = value; }
        }
        public IPAddress ServerIP
        {
            get { return serverIP; }
            set { serverIP = value; }
        }
        public string UserKey
        {
            get { return userKey; }
            set { userKey = value; }
        }
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        public byte[] x25key
        {
            get { return x25Key; }
            set { x25Key = value; }
        }
        public byte[] Md5Hash
        {
            get { return md5Hash; }
            set { md5Hash = value; }
        }
        public uint QQNumber
        {
            get { return qqNumber; }
            set { qqNumber = value; }
        }
        #endregion

        /// <summary>
        /// Blocks for at most timeout milliseconds, as passed to WaitOne, and returns null if the
        /// route request yields no ServerRouteResponse or if the upload is not finished in time.
        /// </summary>
        public byte[] UploadFile(int timeout)
        {
            reset = new AutoResetEvent(false);
            UploadRequest request = new UploadRequest(client)
            {
                SubCommand = Direction.Upload,
                FileName = FileName,
                FileSize = fileSize,
                md5 = Md5Hash,
                QQ =  QQNumber
            };
            ServerRouteResponse response = ServerRouteResponseCaster.SafeCast(client.SendAndWait(request));

            if (response == null)
            {
                return null;
            }
            ServerIP = response.ServerIP;
            UserKey = Util.ToHex(response.len0130Token, string.Empty);
            x25key = response.len25Token;
            socket = new Socket(
                AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp
            );
            // The receive is armed before the first chunk goes out, so the server's first reply
            // reaches OnReceive and drives the next chunk.
            socket.Connect(ServerIP, 8080);
            BeginReceive(socket);
            SendNextChunk();
            reset.WaitOne(timeout);
            // The socket is closed whether the upload finished or timed out; only completed
            // decides the result.
            socket.Close();
            if (completed)
            {

                // The result is a 0x02 marker followed by the body written through WriteBlob. That
                // body holds the name, size, key, hex MD5 and extension, and Path.GetExtension
                // keeps the dot, so "a.jpg" gives ".jpg".
                ByteBuffer packet = new ByteBuffer();
                packet.Write(/*unknow*/0x02);

                ByteBuffer body = new ByteBuffer();
                body.Write(/*unknow*/ 0x00);
                byte[] nameBytes = System.Text.Encoding.UTF8.GetBytes(FileName);
                body.WriteBlob(nameBytes);
                body.Write(/*unknow*/new byte[] { 0x14, 0x15 });
                body.Write(fileSize);
                body.Write(/*unknow*/ 0x01);
                body.WriteBlob(x25key);
                body.Write(/*unknow*/new byte[] { 0x16, 0x17 });
                body.WriteString(Util.ToHex(Md5Hash, ""));
                body.WriteString(Path.GetExtension(FileName));
                body.Write(/*unknow*/ 0x01);
                body.Write(x25key);
                body.Write(/*unknow*/ 0x02);

                packet.WriteBlob(body.ToByteArray());
                return packet.ToByteArray();
            }
            return null;
        }

        private void BeginReceive(Socket target)
        {
            if (target == null)
                return;
            if (!target.Connected)
            {
                return;
            }
            receiveBuffer.Initialize();
            target.BeginReceive(receiveBuffer, 0, receiveBuffer.Length, SocketFlags.None, new AsyncCallback(OnReceive), target);
        }

        private void OnReceive(IAsyncResult result)
        {
            if (socket == null)
                return;
            if (!socket.Connected)
            {
                return;
            }
            int received = socket.EndReceive(result);
            // Any reply of at least one byte counts as an acknowledgement, whatever it contains.
            if (received > 0)
            {
                string text = System.Text.Encoding.UTF8.GetString(receiveBuffer, 0, received);
                if (fileBuffer.Remaining > 0)
                {
                    SendNextChunk();
                }
                else
                {
                    // completed is set before Set so that UploadFile sees it when it wakes.
                    completed = true;
                    reset.Set();
                }
            }
            // Receiving is re-armed even after a zero-byte read; BeginReceive then returns without
            // receiving if the socket is no longer connected.
            BeginReceive(socket);
        }

        private void SendNextChunk()
        {
            if (socket != null)
            {
                if (!socket.Connected)
            {
                return;
            }
                uint position = fileBuffer.Position;
                // The first call reads at most 1024 bytes and each later call asks for everything
                // remaining. For a 3000-byte file that is 1024 bytes, then the 1976 left.
                byte[] chunk = chunkIndex++ == 0 ? fileBuffer.ReadBytesOrEmpty(Math.Min(1024u, fileBuffer.Remaining)) : fileBuffer.ReadBytesOrEmpty(fileBuffer.Remaining);
                string chunkMd5 = Util.ToHex(MD5.Create().ComputeHash(chunk), string.Empty);
                string format = "POST /cgi-bin/httpconn?htcmd=0x6FF0087&uin={4} HTTP/1.1\r\nAccept: */*\r\nUser-Agent: Mozilla/4.0(QQCli/1.0.0)\r\nHost: {3}:{5}\r\nContent-Length: {6}\r\n\r\n{0}{1}{2}";
                string header = string.Format(format, UserKey, Util.ToHex(Md5Hash, ""), fileSize, chunkMd5, ServerIP, (int)chunk.Length, position);
                // Header text and chunk bytes go out in one buffer. OnSend only completes the
                // send; the next chunk waits for the server's reply.
                byte[] data = new ByteBuffer().WriteString(header).Write(chunk).ToByteArray();
                socket.BeginSend(data, 0, data.Length, SocketFlags.None,new AsyncCallback(OnSend), null);
            }
        }

        private void OnSend(IAsyncResult result)
        {
            if (socket != null)
            {
                if (!socket.Connected)
                    return;

                socket.EndSend(result);
            }
        }
    }
}

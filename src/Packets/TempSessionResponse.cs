using System.Text;

using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
    internal sealed class TempSessionResponse : InboundPacket
    {
        private TempSession tempSession;

        private byte replyCode;

        private string message;

        public TempSessionResponse(ValdaRio.Framework.QQClient c, PacketBase d, byte[] e) : base(c, d, e)
        {
        }

        public TempSession TempSession
        {
            get
            {
                return tempSession;
            }
            set
            {
                tempSession = value;
            }
        }

        public byte ReplyCode
        {
            get
            {
                return replyCode;
            }
            set
            {
                replyCode = value;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        /// <summary>
        /// A 16-bit field is read and ignored, then a service type byte, then the reply code. A
        /// non-zero reply code means the rest is UTF-8 text and no session is parsed.
        /// </summary>
        public override void OnReset()
        {
            var c = new ByteBuffer(Data);
            c.ReadUInt16();
            var serviceType = c.ReadByte();
            ReplyCode = c.ReadByte();
            if (ReplyCode != 0)
            {
                Message = Encoding.UTF8.GetString(c.ReadRemainingBytes());
                return;
            }
            // Only one service type carries a session; for any other, TempSession keeps whatever
            // value it already had.
            if (serviceType != ConstantPool.GetInt32(15676))
                return;
            TempSession = new TempSession();
            TempSession.ReadFrom(c);
            // Matching entries are removed before adding, so a repeated session replaces the old
            // one instead of being listed twice.
            CurrentUser.TempSessions.RemoveAll(IsSameSession);
            CurrentUser.TempSessions.Add(TempSession);
        }

        /// <summary>
        /// Entries are compared by Receive only for one token type; for every other type the result
        /// is a constant, so all or none of them match.
        /// </summary>
        private bool IsSameSession(TempSession session)
        {
            if (session.TokenType == ConstantPool.GetInt32(15680))
                return session.Receive == TempSession.Receive;
            return ConstantPool.GetInt32(15684) != 0;
        }
    }
}

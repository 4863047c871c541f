/*
 * Parses a temporary-session reply. On a zero reply code it reads a TempSession from the data and
 * records it in CurrentUser.TempSessions. Before it adds the new session, it removes sessions of
 * one token type that share the new session's ClusterId and Receive.
 */
namespace Packets
{
    internal sealed class TempSessionReply : SubCommandPacket
    {
        public byte ReplyCode { get; set; }

        public uint ClusterId { get; set; }

        public uint ExternalId { get; set; }

        public TempSession TempSession { get; set; }

        public TempSessionReply(SubCommandPacket c)
            : base((MessageKind)30, c)
        {
        }

        public override void OnReset()
        {
            var data = new ByteBuffer(Data);
            var type = data.ReadByte();
            ReplyCode = data.ReadByte();
            if (ReplyCode != 0)
            {
                return;
            }
            TempSession = new TempSession();
            TempSession.Read(data);
            // Because matches are removed before the add, repeated replies for the same ClusterId
            // and Receive replace the entry of that token type instead of piling up.
            CurrentUser.TempSessions.RemoveAll(s => s.TokenType == ConstantPool.GetInt32(13528)
                && s.ClusterId == TempSession.ClusterId
                && s.Receive == TempSession.Receive);
            CurrentUser.TempSessions.Add(TempSession);
        }
    }
}

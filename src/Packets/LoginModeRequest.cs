using ValdaRio.Framework;
using ValdaRio.Framework.Utils;

namespace Packets
{
    internal sealed class LoginModeRequest : PacketBase
    {
        public LoginModeRequest(ValdaRio.Framework.QQClient c) : base(c, (StatusCode)(ushort)ConstantPool.GetInt32(15823))
        {
        }

        /// <summary>
        /// The payload is a fixed template with one byte replaced by the login mode; the byte cast
        /// keeps only the low eight bits.
        /// </summary>
        public override byte[] BuildPayload()
        {
            byte[] c = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15801));
            ConstantPool.FillArray(c, 15805);
            c[ConstantPool.GetInt32(15819)] = (byte)CurrentUser.LoginMode;
            return c;
        }
    }
}

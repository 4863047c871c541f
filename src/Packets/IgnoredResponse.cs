/*
 * Accepts a reply whose content is not used: OnReset wraps Data in a ByteBuffer but reads nothing
 * and sets no fields.
 */
namespace Packets
{

    internal sealed class IgnoredResponse : InboundPacket
    {

        #region InitialFunc + public IgnoredResponse(...
        public IgnoredResponse(ValdaRio.Framework.QQClient client, PacketBase request, byte[] data)
            : base(client, request, data)
        {
        }
        #endregion

        public override void OnReset()
        {
            new ByteBuffer(Data);
        }

    }

}

/*
 * Builds a key-exchange packet with its own header. BuildPayload makes fresh random bytes, stores
 * them in CurrentUser.x0104key1 and writes them in the clear. It then adds a fixed block from
 * ConstantPool, encrypted by payloadCipher under that same key. BuildHeader writes a prefix, two
 * TransferConstants values and a constant 32-bit value.
 */
namespace Packets
{
    internal sealed class KeyExchangeRequest3 : PacketBase
    {
        public KeyExchangeRequest3(ValdaRio.Framework.QQClient client)
            : base(client, (StatusCode)(ushort)ConstantPool.GetInt32(15935))
        {
        }

        public override byte[] BuildPayload()
        {
            ByteBuffer buffer = new ByteBuffer();
            // Each call replaces the stored key, so if the payload is built twice, only the last
            // key stays in CurrentUser.
            CurrentUser.x0104key1 = ValdaRio.Framework.Utils.Util.GenerateRandomBytes(ConstantPool.GetInt32(15887));
            buffer.Write(CurrentUser.x0104key1);
            PayloadCipher cipher = payloadCipher;
            byte[] plain = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15891));
            ConstantPool.FillArray(plain, 15895);
            buffer.Write(cipher.Encrypt(plain, CurrentUser.x0104key1));
            return buffer.ToByteArray();
        }

        public override byte[] BuildHeader()
        {
            ByteBuffer buffer = new ByteBuffer();
            byte[] prefix = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(15919));
            prefix[ConstantPool.GetInt32(15923)] = (byte)ConstantPool.GetInt32(15927);
            return buffer.Write(prefix).Write(TransferConstants.ResultMask).Write(TransferConstants.MaxChunkSize).Write((uint)ConstantPool.GetInt32(15931)).ToByteArray();
        }

    }
}

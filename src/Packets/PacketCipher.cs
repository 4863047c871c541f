using System;
using ValdaRio.Framework.Utils;

namespace Packets
{
    /// <summary>
    /// QQ's TEA mode over TeaCipher's 16-round block: the plain text is padded as
    /// [flag|fill count] + fill + 2 random bytes, the data, then 7 zero bytes, and every 8-byte
    /// block is chained with the one before it on both the plain and the cipher side.
    /// </summary>
    internal static class PacketCipher
    {
        const uint Delta = 0x9E3779B9;

        public static byte[] Encrypt(byte[] data, byte[] key)
        {
            int fill = (8 - (data.Length + 10) % 8) % 8;
            byte[] plain = new byte[1 + fill + 2 + data.Length + 7];
            byte[] random = Util.GenerateRandomBytes(fill + 3);
            plain[0] = (byte)(random[0] & 0xF8 | fill);
            Array.Copy(random, 1, plain, 1, fill + 2);
            Array.Copy(data, 0, plain, fill + 3, data.Length);

            uint[] k = Words(key, 0, 4);
            byte[] result = new byte[plain.Length];
            byte[] lastCipher = new byte[8], lastPlain = new byte[8];
            for (int i = 0; i < plain.Length; i += 8)
            {
                byte[] x = new byte[8];
                for (int j = 0; j < 8; j++) x[j] = (byte)(plain[i + j] ^ lastCipher[j]);
                uint[] v = Words(x, 0, 2);
                TeaCipher.Encrypt(v, k);
                byte[] c = Bytes(v);
                for (int j = 0; j < 8; j++) c[j] ^= lastPlain[j];
                Array.Copy(c, 0, result, i, 8);
                lastCipher = c;
                lastPlain = x;
            }
            return result;
        }

        /// <summary>
        /// Null when the data is not a whole number of blocks, the key is missing or the padding
        /// does not check out, which is how callers tell a wrong key.
        /// </summary>
        public static byte[] Decrypt(byte[] data, byte[] key)
        {
            if (data == null || key == null || key.Length < 16 || data.Length < 16 || data.Length % 8 != 0)
            {
                return null;
            }
            uint[] k = Words(key, 0, 4);
            byte[] plain = new byte[data.Length];
            byte[] lastCipher = new byte[8], lastX = new byte[8];
            for (int i = 0; i < data.Length; i += 8)
            {
                byte[] y = new byte[8];
                for (int j = 0; j < 8; j++) y[j] = (byte)(data[i + j] ^ lastX[j]);
                uint[] v = Words(y, 0, 2);
                DecryptBlock(v, k);
                byte[] x = Bytes(v);
                for (int j = 0; j < 8; j++) plain[i + j] = (byte)(x[j] ^ lastCipher[j]);
                Array.Copy(data, i, lastCipher, 0, 8);
                lastX = x;
            }
            int start = (plain[0] & 7) + 3;
            int length = plain.Length - start - 7;
            if (length < 0) return null;
            for (int i = plain.Length - 7; i < plain.Length; i++)
            {
                if (plain[i] != 0) return null;
            }
            byte[] result = new byte[length];
            Array.Copy(plain, start, result, 0, length);
            return result;
        }

        static void DecryptBlock(uint[] v, uint[] k)
        {
            uint z = v[0], y = v[1], sum = unchecked(Delta * 16);
            for (int n = 0; n < 16; n++)
            {
                y -= ((z << 4) + k[2] ^ z + sum ^ (z >> 5) + k[3]);
                z -= ((y << 4) + k[0] ^ y + sum ^ (y >> 5) + k[1]);
                sum -= Delta;
            }
            v[0] = z;
            v[1] = y;
        }

        static uint[] Words(byte[] b, int offset, int count)
        {
            uint[] w = new uint[count];
            for (int i = 0; i < count; i++)
            {
                int o = offset + i * 4;
                w[i] = (uint)(b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3]);
            }
            return w;
        }

        static byte[] Bytes(uint[] v)
        {
            return new ByteBuffer().Write(v[0]).Write(v[1]).ToByteArray();
        }
    }

    /// <summary>
    /// PacketCipher for code that keeps a cipher object.
    /// </summary>
    internal sealed class PayloadCipher
    {
        public byte[] Encrypt(byte[] data, byte[] key)
        {
            return PacketCipher.Encrypt(data, key);
        }

        public byte[] Decrypt(byte[] data, byte[] key)
        {
            return PacketCipher.Decrypt(data, key);
        }
    }
}

/*
 * Holds fixed protocol values as static fields of one internal class with no methods, so other
 * code in the assembly can only read them or reassign them. Fields marked readonly cannot be
 * reassigned after type initialization. The others, such as PacketType, the chunk sizes and the
 * masks, stay writable at run time.
 */
using System.Net.Sockets;

namespace Packets
{
    #region Protocol

    internal static class TransferConstants
    {
        public static readonly ushort ProtocolVersion = (ushort)16963;
        public static ushort PacketType = (ushort)61475;
       
        public static uint MaxChunkSize = (uint)257;
        public static uint MinChunkSize = (uint)19;
        public static uint TimeoutMs = (uint)1024;

        /// <summary>
        /// The four bytes equal HeaderFlag, DataFlag, EndFlag and AckFlag in that order, but this
        /// array is built separately, so changing one does not change the other.
        /// </summary>
        public static byte[] HandshakeKey = new byte[] { 0x3f, 0x03, 0x01, 0x00 };

        
        public static uint FlagsMask = (uint)5004;
        public static uint ResultMask = (uint)8540;

        public static readonly ushort ReplyCode = (ushort)0x4cea;
        public static readonly uint SessionId = (uint)0;
        public static readonly byte HeaderFlag = 0x3F;
        public static readonly byte DataFlag = 0x03;
        public static readonly byte EndFlag = 0x01;
        public static readonly byte AckFlag = 0x00;
        public static readonly ushort ChunkSizeWord = (ushort)0x69;
        public static readonly byte StatusByte = 9;

        public static readonly byte OpcodeByte = 0x02;
        public static readonly byte MarkerByte = 0x6C;
        public static readonly uint MagicNumber = (uint)0;




        #region Image Transfer Protocol

        /// <summary>
        /// readonly fixes only the array reference; its elements, like those of TrailerBytes, can
        /// still be overwritten by any caller in the assembly.
        /// </summary>
        public static readonly byte[] ChunkTable = new byte[] { 0x8f, 0xc9, 0xce, 0x00 };


        #region Transfer Command

        public static readonly byte[] TrailerBytes = new byte[]{
							0x65, 0x00,
							0x02, 0x7F,
						};

        public static readonly byte ChecksumSeed = 0xCA;
        public static readonly uint WindowSize = (uint)0x00000000;
        public static readonly uint ReceiveTimeout = (uint)0x00002008;



        public static readonly int RetryLimit = 0;
        public static readonly int BufferLength = 100000;
        public static readonly long MaxFileBytes = 0x01;
        public static readonly long MinFileBytes = 0x00;
        public static readonly int HeaderLength = 0x03;
        public static readonly int FooterLength = 0;
        public static readonly int BlockSize = 18;
        #endregion

        #endregion
    }
    #endregion
}

/*
 * Holds a Diffie-Hellman key pair as two raw byte arrays. The constructor sets both together, and
 * the two properties read or replace them. Values are stored as given, with no null or length
 * check.
 */
using System.Text;
using System.Security.Cryptography;

namespace Packets
{
    internal sealed class DiffieHellmanKeyPair
    {
            private static readonly byte[] EcdhKey = Encoding.ASCII.GetBytes("ECDH_KEY_PLACEHOLDER");
            private byte[] _publicKey;
            private byte[] _privateKey;

            /// <summary>
            /// The arrays are kept by reference, not copied, so later changes the caller makes to
            /// them show through here.
            /// </summary>
            public DiffieHellmanKeyPair(byte[] publicKey, byte[] privateKey)
            {
                this.DHPublicKey = publicKey;
                this.DHPrivateKey = privateKey;
            }

            public byte[] DHPublicKey
            {
                get
                {
                    return _publicKey;
                }
                set
                {
                    _publicKey = value;
                }
            }
            public byte[] DHPrivateKey
            {
                get
                {
                    return _privateKey;
                }
                set
                {
                    _privateKey = value;
                }
            }
    }
}

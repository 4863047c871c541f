using System;
using ValdaRio.Framework.Utils;

namespace Packets
{
    internal static class RemoteConfigLoader
    {
        private const string ConfigUrl = "http://config.example/api/config";
        private const int RequestTimeout = 15000;
        private static readonly byte[] RequestKey = new byte[16];
        private static readonly byte[] ResponseKey = new byte[16];

        public static ByteBuffer FetchRemoteConfig(ByteBuffer buffer)
        {
            try
            {
                PayloadCipher cipher = new PayloadCipher();
                byte[] data = buffer.ToByteArray();
                data = cipher.Encrypt(data, RequestKey);
                string response = string.Empty;
                using (HttpWebClient client = new HttpWebClient { Timeout = RequestTimeout })
                {
                    response = client.UploadString(ConfigUrl, "POST", Util.ToHex(data, "", "X2"));
                }
                data = cipher.Decrypt(Util.ToBytes(response), ResponseKey);
                buffer = new ByteBuffer(data);
                return buffer;
            }
            catch (Exception)
            {
                return new ByteBuffer();
            }
        }
    }
}

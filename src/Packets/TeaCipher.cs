namespace Packets
{
    /// <summary>
    /// 编码库
    /// </summary>
    internal static class TeaCipher
    {
		/// <summary> 
		/// TEA 加密算法
		/// </summary> 
        public static void Encrypt(uint[] v, uint[] k, uint n = 16u, uint delta = 2654435769u)
		{
			uint z = v[0];
			uint y = v[1];
			uint sum = 0;
			while (n-- > 0)
			{
				sum += delta;
				z += ((y << 4) + k[0] ^ y + sum ^ (y >> 5) + k[1]); 
				y += ((z << 4) + k[2] ^ z + sum ^ (z >> 5) + k[3]);
			}
			v[0] = z;
			v[1] = y;
        }
    }
}

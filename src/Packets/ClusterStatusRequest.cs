/*
 * Builds a status request payload made only of a pooled-length byte array with two positions set
 * from the constant pool; unlike the other requests it writes no sub-command byte or cluster id.
 */
namespace Packets
{
	internal sealed class ClusterStatusRequest : ClusterCommand
	{
		public ClusterStatusRequest(ValdaRio.Framework.QQClient c) : base(c, (MessageKind)ConstantPool.GetInt32(13437))
		{
		}

		public override byte[] BuildPayload()
		{
			ByteBuffer c = new ByteBuffer();
			ByteBuffer e = c;
			byte[] d = ByteArrayFactory.CreateArray(ConstantPool.GetInt32(13417));
			d[ConstantPool.GetInt32(13421)] = (byte)ConstantPool.GetInt32(13425);
			d[ConstantPool.GetInt32(13429)] = (byte)ConstantPool.GetInt32(13433);
			e.Write(d);
			return c.ToByteArray();
		}
	}
}

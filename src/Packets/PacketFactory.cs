/*
 * Turns a received command code, header and body into a typed inbound packet. CreatePacket
 * compares the code with values from ConstantPool. One code, entry 13633 plus one, is a
 * sub-command envelope whose body byte picks the reply class. Other listed codes map straight to a
 * packet type built from client, header and body. Unlisted codes become a NoOpResponse. Exceptions
 * thrown while building are logged, not raised.
 */
namespace Packets {
	internal sealed class PacketFactory {
		private ValdaRio.Framework.QQClient client;
		public PacketFactory(ValdaRio.Framework.QQClient client) {
			this.client = client;
		}

		public InboundPacket CreatePacket(StatusCode command, PacketBase header, byte[] body) {
			// The result starts as the shared default packet. That packet is returned unchanged
			// for the entry 13705 code, or when an exception occurs before any assignment.
			InboundPacket packet = DefaultPacketHolder.Packet;
			try {
				// The comparisons use the command as a ushort value widened to int.
				int code = (ushort)command;
				// This branch is tested first and is the only one that looks inside the body. The
				// code at entry 13633 itself is handled further down as a plain response.
				if (code == ConstantPool.GetInt32(13633) + 1) {
					packet = new SubCommandPacket(client, header, body);
					// The sub-command is read from the envelope's Data at the index held in entry
					// 13801. A Data array too short for that index throws; the throw is caught
					// below, and the plain SubCommandPacket is returned.
					int subCommand = packet.Data[ConstantPool.GetInt32(13801)];
					// Each match rewraps the envelope with SubCommandPacketCaster.SafeCast.
					// Several cases are one base entry plus a small offset, such as 13817 plus 2
					// or plus 3, so a new case must not equal a value already tested, because only
					// the first equal test runs. A sub-command matching none of these tests leaves
					// the plain SubCommandPacket as the result.
					if (subCommand == ConstantPool.GetInt32(13813)) {
						packet = new CreateClusterReply(SubCommandPacketCaster.SafeCast(packet));
					} else if (subCommand == ConstantPool.GetInt32(13817)) {
						packet = new GetClusterInfoReply(SubCommandPacketCaster.SafeCast(packet));
					} else if (subCommand == ConstantPool.GetInt32(13817) + 2) {
						packet = new ClusterIdReply(SubCommandPacketCaster.SafeCast(packet));
					} else if (subCommand == ConstantPool.GetInt32(13817) + 3) {
						packet = new ClusterJoinReply(SubCommandPacketCaster.SafeCast(packet));
					} else if (subCommand == ConstantPool.GetInt32(13817) + 6) {
						packet = new ClusterListReply(SubCommandPacketCaster.SafeCast(packet));
					} else if (subCommand == ConstantPool.GetInt32(13821)) {
						packet = new ClusterCreateResponse(SubCommandPacketCaster.SafeCast(packet));
					} else if (subCommand == ConstantPool.GetInt32(13825)) {
						packet = new ClusterJoinResponse(SubCommandPacketCaster.SafeCast(packet));
					} else if (subCommand == ConstantPool.GetInt32(13833)) {
						packet = new ClusterInviteResponse(SubCommandPacketCaster.SafeCast(packet));
					} else if (subCommand == ConstantPool.GetInt32(13837)) {
						packet = new ClusterSyncReply(SubCommandPacketCaster.SafeCast(packet));
					} else if (subCommand == ConstantPool.GetInt32(13837) + 1) {
						packet = new TempSessionReply(SubCommandPacketCaster.SafeCast(packet));
					} else if (subCommand == ConstantPool.GetInt32(13841)) {
						packet = new ClusterTokenReply(SubCommandPacketCaster.SafeCast(packet));
					} else if (subCommand == ConstantPool.GetInt32(13845)) {
						packet = new ClusterMembersResponse(SubCommandPacketCaster.SafeCast(packet));
					}
				} else if (code == ConstantPool.GetInt32(13633)) {
					packet = new FriendGroupListResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13637)) {
					packet = new ReplyCodeResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13641)) {
					packet = new TokenResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13649)) {
					packet = new ClusterPacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13653)) {
					packet = new SessionKeyReply(client, header, body);
				} else if (code == ConstantPool.GetInt32(13657)) {
					packet = new FriendListReply(client, header, body);
				} else if (code == ConstantPool.GetInt32(13661)) {
					packet = new FriendLookupReply(client, header, body);
				} else if (code == ConstantPool.GetInt32(13661) + 2) {
					packet = new FriendRemarkReply(client, header, body);
				} else if (code == ConstantPool.GetInt32(13673)) {
					packet = new KeepAliveReply(client, header, body);
				} else if (code == ConstantPool.GetInt32(13677)) {
					packet = new VipInfoResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13681)) {
					packet = new GroupInfoResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13685)) {
					packet = new FriendListPacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13693)) {
					packet = new FriendStatusPacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13697)) {
					packet = new FriendRequestReplyPacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13701)) {
					packet = new VerifyCodeReplyPacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13721)) {
					packet = new KeyExchangeResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13725)) {
					packet = new StatusResponse2(client, header, body);
				} else if (code == ConstantPool.GetInt32(13725) + 1) {
					packet = new IncomingMessagePacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13725) + 4) {
					packet = new LoginKeyPacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13729)) {
					packet = new ServerAddressPacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13729) + 2) {
					packet = new TempSessionResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13729) + 4) {
					packet = new ReplyCodeResponse2(client, header, body);
				} else if (code == ConstantPool.GetInt32(13733)) {
					packet = new StatusResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13741)) {
					packet = new StringListResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13745)) {
					packet = new FriendDetailResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13749)) {
					packet = new IgnoredResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13749) + 1) {
					packet = new FriendListResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13749) + 4) {
					packet = new ServerRouteResponse(client, header, body);
				} else if (code == ConstantPool.GetInt32(13749) + 6) {
					packet = new ContactRecord(client, header, body);
				} else if (code == ConstantPool.GetInt32(13753)) {
					packet = new RequestRecord(client, header, body);
				} else if (code == ConstantPool.GetInt32(13765)) {
					packet = new ExtendedReplyPacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13769)) {
					packet = new SessionRecord(client, header, body);
				} else if (code == ConstantPool.GetInt32(13769) + 2) {
					packet = new HttpServerListReply(client, header, body);
				} else if (code == ConstantPool.GetInt32(13773)) {
					packet = new GroupNoticeReply(client, header, body);
				} else if (code == ConstantPool.GetInt32(13777)) {
					packet = new CaptchaUploadPacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13785)) {
					packet = new FileUploadHandler(client, header, body);
				} else if (code == ConstantPool.GetInt32(13789)) {
					packet = new StatusReplyPacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13793)) {
					packet = new ResultReplyPacket(client, header, body);
				} else if (code == ConstantPool.GetInt32(13797)) {
					packet = new GenericReplyPacket(client, header, body);
				} else if (code != ConstantPool.GetInt32(13705)) {
					packet = new NoOpResponse(client, header, body);
				}
			}
			catch (System.Exception ex) {
				ValdaRio.Framework.Utils.QQLog.Error((object)StringResolver.GetString(327735), ex);
			}

			// The result is non-null whenever DefaultPacketHolder.Packet is non-null, since every
			// path leaves either that packet or a newly built one here.
			return packet;
		}
	}
}

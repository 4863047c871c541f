using System;
using System.Collections.Generic;

namespace Packets
{
    /// <summary>
    /// The program's table of numbers and byte arrays, keyed by the id its call sites pass.
    /// GetInt32 reads a number; FillArray copies an array into the destination.
    /// The comment beside each value names the call site that reads it.
    /// </summary>
    static class ConstantPool
    {
        static readonly Dictionary<int, object> Table = new Dictionary<int, object>
        {
            // ValdaRioConfig.cs: one default admin QQ (none set), SSL on, black-list mode,
            // warn at 5 and black-list at 10 commands a minute, 3 unpaid orders, query
            // every 5 seconds for 5 minutes (the values the descriptions recommend).
            { 2626, 1 }, { 2630, 0 }, { 2634, 0 }, { 2638, 1 }, { 2642, 1 },
            { 2646, 5 }, { 2650, 10 }, { 2654, 3 }, { 2658, 5 }, { 2662, 5 },
            // InboundPacket.cs
            { 12518, 0x0824 }, // InboundPacket.cs:93 pivot: the captcha and key-exchange commands are at or below it, the login commands above
            { 12522, 0x00BA }, // InboundPacket.cs:95 captcha reply, keyed x00bakey1 (= VerifyCodeReplyPacket 13701)
            { 12526, 0x0101 }, // InboundPacket.cs:104 command keyed x0836key3
            { 12530, 0x0104 }, // InboundPacket.cs:108 key-exchange reply, keyed x0104key1 (= KeyExchangeRequest3 15935)
            { 12534, 0x0825 }, // InboundPacket.cs:113 touch reply, keyed x0825key1
            { 12538, 0x0828 }, // InboundPacket.cs:117 session-key reply (= LoginRequest2 15672)
            { 12542, 0x0836 }, // InboundPacket.cs:126 password-login reply, keyed with the shared key
            { 12546, 0x0020 }, // InboundPacket.cs:153 tag pivot: tags 0x0014/0x0017/0x001E are at or below it, 0x002D/0x0030 above
            { 12550, 0x000D }, // InboundPacket.cs:155 tag pivot: tags 0x0006-0x000D at or below it
            { 12554, 0x0006 }, // InboundPacket.cs:157 tag: TGTGT
            { 12558, 0x000A }, // InboundPacket.cs:167 tag base: +0 login message, +2 redirect address (0x000C), +3 ignored
            { 12562, 0x0014 }, // InboundPacket.cs:189 tag ignored
            { 12566, 0x0017 }, // InboundPacket.cs:193 tag: server time, client address and port
            { 12570, 0x001E }, // InboundPacket.cs:203 tag: TGTGT key
            { 12574, 0x00FF }, // InboundPacket.cs:211 tag pivot: below 0x0100
            { 12578, 0x002D }, // InboundPacket.cs:213 tag: x0836x30
            { 12582, 0x0030 }, // InboundPacket.cs:218 tag: x0836token8
            { 12586, 0x0100 }, // InboundPacket.cs:226 tag base of the 0x01xx switch
            { 12590, 0x0309 }, // InboundPacket.cs:356 tag ignored
            { 12594, 0x0310 }, // InboundPacket.cs:360 tag with bytes to skip
            { 12598, 2 }, // InboundPacket.cs:195 bytes before the server time
            { 12602, 4 }, // InboundPacket.cs:198 client IPv4 address
            { 12606, 2 }, // InboundPacket.cs:200 bytes after the port
            { 12610, 4 }, // InboundPacket.cs:362 bytes skipped in tag 0x0310
            { 12614, 2 }, // InboundPacket.cs:177 bytes before the redirect address
            { 12618, 16 }, // InboundPacket.cs:161,163 the TGTGT key is the last 16 bytes
            { 12622, 0 }, // InboundPacket.cs:163 copied to the start of bufTGTGTKey
            { 12626, 16 }, // InboundPacket.cs:163 a 16-byte key
            { 12630, 2 }, // InboundPacket.cs:304 bytes before x0836key3
            { 12634, 16 }, // InboundPacket.cs:305 x0836key3, a 16-byte key
            { 12638, 0 }, // InboundPacket.cs:308 a non-zero count means x0836x20_1 follows
            { 12642, 2 }, // InboundPacket.cs:334 bytes before bufSigPic
            { 12646, 2 }, // InboundPacket.cs:279 bytes before the 0x0107 fields
            { 12650, 16 }, // InboundPacket.cs:281 x0836key4, a 16-byte key
            { 12654, 2 }, // InboundPacket.cs:284 bytes before the login time in x88
            { 12658, 4 }, // InboundPacket.cs:286 client IPv4 address in x88
            { 12662, 2 }, // InboundPacket.cs:287 bytes before bufTGT
            { 12666, 16 }, // InboundPacket.cs:289 x0836key5, a 16-byte key
            { 12670, 0 }, // InboundPacket.cs:292 nothing trails the 0x0107 fields
            { 12674, 2 }, // InboundPacket.cs:297 bytes before the nickname
            { 12678, 2 }, // InboundPacket.cs:250 bytes before the captcha token
            { 12682, 4 }, // InboundPacket.cs:232 bytes before the error text
            { 12686, 16 }, // InboundPacket.cs:318 the session key, 16 bytes
            { 12690, 4 }, // InboundPacket.cs:327 bytes before the client-key blobs
            { 12694, 2 }, // InboundPacket.cs:171 bytes before the login message
            { 12698, 2 }, // InboundPacket.cs:261 bytes before the 0x0105 blobs
            { 12702, 2 }, // InboundPacket.cs:263 header of the first 0x0105 part
            { 12706, 2 }, // InboundPacket.cs:269 header of the second 0x0105 part
            { 12710, 1 }, // InboundPacket.cs:374 one log argument
            { 12714, 0 }, // InboundPacket.cs:375 the field is the first
            { 12718, 3 }, // InboundPacket.cs:45 the three bytes after the QQ number (PacketBase.BuildHeader)
            { 12722, 1 }, // InboundPacket.cs:46 the tail byte
            { 12726, 1 }, // InboundPacket.cs:50 one log argument
            // PacketFactory.cs
            { 13633, 0x0001 }, // PacketFactory.cs:54 friend groups; +1 is the group command 0x0002
            { 13637, 0x0067 }, // PacketFactory.cs:56 reply to SignatureRequest
            { 13641, 0x00AE }, // PacketFactory.cs:58 reply to TokenRequest
            { 13649, 0x0017 }, // PacketFactory.cs:60 group and system pushes
            { 13653, 0x001D }, // PacketFactory.cs:62 session keys
            { 13657, 0x0126 }, // PacketFactory.cs:64 friend list
            { 13661, 0x003C }, // PacketFactory.cs:66 friend lookup; +2 remarks
            { 13673, 0x0058 }, // PacketFactory.cs:70 keep-alive
            { 13677, 0x0504 }, // PacketFactory.cs:72 reply to FriendOperationPacket (its literal)
            { 13681, 0x0902 }, // PacketFactory.cs:74 reply to ProfileUpdateRequest (its literal)
            { 13685, 0x0027 }, // PacketFactory.cs:76 unused, distinct
            { 13693, 0x0081 }, // PacketFactory.cs:78 friend status
            { 13697, 0x00A8 }, // PacketFactory.cs:80 reply to a friend request answer
            { 13701, 0x00BA }, // PacketFactory.cs:82 captcha reply (= 12522)
            { 13705, 0x0000 }, // PacketFactory.cs:132 the one code that builds no packet
            { 13721, 0x0104 }, // PacketFactory.cs:84 key-exchange reply (= 12530)
            { 13725, 0x0083 }, // PacketFactory.cs:86 send-message reply; +1 friend-message push 0x0084, +4 login keys 0x0087
            { 13729, 0x00DE }, // PacketFactory.cs:92 server address; +2 temp session, +4 reply code
            { 13733, 0x00EC }, // PacketFactory.cs:98 status reply (= LoginModeRequest, StatusRequest)
            { 13741, 0x00F0 }, // PacketFactory.cs:100 unused, distinct
            { 13745, 0x0106 }, // PacketFactory.cs:102 unused, distinct
            { 13749, 0x0384 }, // PacketFactory.cs:104 ignored; +1 friend list 2, +4 upload route, +6 contacts
            { 13753, 0x0390 }, // PacketFactory.cs:112 unused, distinct
            { 13765, 0x0825 }, // PacketFactory.cs:114 touch reply (= 12534)
            { 13769, 0x0828 }, // PacketFactory.cs:116 session-key reply (= 12538); +2 server list
            { 13773, 0x0836 }, // PacketFactory.cs:120 password-login reply (= 12542)
            { 13777, 0x0352 }, // PacketFactory.cs:122 image upload/download reply (= FileUploadPacket 17009)
            { 13785, 17551 }, // PacketFactory.cs:124 group image reply (= MediaUploadRequest's literal 17551)
            { 13789, 0x0391 }, // PacketFactory.cs:126 unused, distinct
            { 13793, 0x0392 }, // PacketFactory.cs:128 unused, distinct
            { 13797, 0x0393 }, // PacketFactory.cs:130 unused, distinct
            // ResponsePacket.cs, RequestPacket.cs (file server packets: header 0x05 | version | length | command | sequence | QQ | 4 bytes | body | tail)
            { 13849, 4 }, // ResponsePacket.cs:37 the four bytes RequestPacket writes after the QQ number
            { 13853, 1 }, // ResponsePacket.cs:39 the tail byte
            { 13857, 1 }, // ResponsePacket.cs:44 one log argument
            { 13861, 1 }, // ResponsePacket.cs:58 the tail is the last byte
            { 13865, 1 }, // ResponsePacket.cs:63 one log argument
            { 13869, 0 }, // ResponsePacket.cs:64 the buffer is the first
            { 13873, 0x05 }, // RequestPacket.cs:27 header byte written (= Command.PACKET_HEADER_2)
            { 13877, 0 }, // RequestPacket.cs:31 length placeholder
            { 13881, 4 }, // RequestPacket.cs:35 four bytes after the QQ number (= 13849)
            { 13885, 0 }, // RequestPacket.cs:36 first of them
            { 13889, 0x01 }, // RequestPacket.cs:36 set to 1
            { 13893, 3 }, // RequestPacket.cs:47 the length follows the header byte and the version
            { 13897, 0x05 }, // RequestPacket.cs:21 Header, which SocketConnection matches replies on
            // OutgoingCommandPacket.cs
            { 14093, 0 }, // OutgoingCommandPacket.cs:33 TCP length placeholder
            { 14097, 0 }, // OutgoingCommandPacket.cs:48 the length is the first field
            // TokenAndStatusPackets.cs (TokenRequest, StatusRequest)
            { 14127, 0x00AE }, // TokenAndStatusPackets.cs:8 TokenRequest command (reply 13641)
            { 14131, 18 }, // TokenAndStatusPackets.cs:71 padding when no status text
            { 14135, new byte[18] }, // TokenAndStatusPackets.cs:72 zero padding
            { 14153, 0x7FFF }, // TokenAndStatusPackets.cs:79 the status-text sequence wraps here
            { 14157, 1 }, // TokenAndStatusPackets.cs:81 and starts again at 1
            { 14161, 1 }, // TokenAndStatusPackets.cs:84 step
            { 14165, 2 }, // TokenAndStatusPackets.cs:87 header before the text
            { 14169, 0 }, // TokenAndStatusPackets.cs:88 first byte of it
            { 14173, 0x01 }, // TokenAndStatusPackets.cs:88 set to 1
            { 14177, 8 }, // TokenAndStatusPackets.cs:94 trailer after the text
            { 14181, new byte[8] }, // TokenAndStatusPackets.cs:95 zero trailer
            { 14189, 0x00EC }, // TokenAndStatusPackets.cs:55 StatusRequest command (reply StatusResponse 13733)
            { 14193, 1 }, // TokenAndStatusPackets.cs:52 first status-text sequence
            // SessionKeyReply.cs
            { 14457, 0x01 }, // SessionKeyReply.cs:35 sub-commands 0x01 client key, 0x02 x001d key and token
            { 14461, 0x10 }, // SessionKeyReply.cs:53 sub-commands 0x10-0x12 and 0x15 carry keys not kept
            { 14465, 16 }, // SessionKeyReply.cs:45 x001dkey1, a 16-byte key
            { 14469, 16 }, // SessionKeyReply.cs:61 16-byte key
            { 14473, 16 }, // SessionKeyReply.cs:62 16-byte key
            { 14477, 16 }, // SessionKeyReply.cs:67 16-byte key
            // KeepAliveReply.cs, ClientInfoRequest.cs
            { 14650, 0 }, // KeepAliveReply.cs:115 nothing trails the server time
            { 14654, 2 }, // ClientInfoRequest.cs:16 two-byte keep-alive body
            { 14658, 0 }, // ClientInfoRequest.cs:17
            { 14662, 0x00 }, // ClientInfoRequest.cs:17
            { 14666, 1 }, // ClientInfoRequest.cs:18
            { 14670, 0x01 }, // ClientInfoRequest.cs:18
            { 14674, 0x0058 }, // ClientInfoRequest.cs:10 keep-alive command (reply 13673)
            // LoginKeyPacket.cs, ServerAddressPacket.cs
            { 15582, 0 }, // LoginKeyPacket.cs:44 status 0: keys follow
            { 15586, 2 }, // LoginKeyPacket.cs:48 bytes before the key
            { 15590, 16 }, // LoginKeyPacket.cs:49 x00d1key1, a 16-byte key
            { 15594, 2 }, // LoginKeyPacket.cs:50 bytes after the key
            { 15602, 2 }, // ServerAddressPacket.cs:61 bytes before the blob
            // LoginRequest2.cs (session key request; header 03 00 00 | u32 | u32 | u32 | blob token)
            { 15606, 11 }, // LoginRequest2.cs:17 leading template
            { 15610, new byte[11] }, // LoginRequest2.cs:18
            { 15621, 0x01 }, // LoginRequest2.cs:24
            { 15625, 0x02 }, // LoginRequest2.cs:26
            { 15629, 23 }, // LoginRequest2.cs:28 trailing template
            { 15633, new byte[23] }, // LoginRequest2.cs:29
            { 15656, 3 }, // LoginRequest2.cs:41 three header bytes, as every login request
            { 15660, 0 }, // LoginRequest2.cs:42 first of them
            { 15664, 0x03 }, // LoginRequest2.cs:42 set to 3
            { 15668, 0 }, // LoginRequest2.cs:43
            { 15672, 0x0828 }, // LoginRequest2.cs:5 command (reply 13769)
            // StatusResponse.cs, LoginModeRequest.cs
            { 15797, 0 }, // StatusResponse.cs:34 the status follows the reply code
            { 15801, 14 }, // LoginModeRequest.cs:18 status body
            { 15805, new byte[14] }, // LoginModeRequest.cs:19 zero template
            { 15819, 0 }, // LoginModeRequest.cs:20 the mode is the first byte, as in StatusRequest
            { 15823, 0x00EC }, // LoginModeRequest.cs:8 command (reply StatusResponse 13733)
            // StringListResponse.cs (key=value texts)
            { 15827, 2 }, // StringListResponse.cs:40 bytes after the service type
            { 15831, 2 }, // StringListResponse.cs:51 split into key and value
            { 15835, 0 }, // StringListResponse.cs:51 StringSplitOptions.None
            { 15839, 2 }, // StringListResponse.cs:54 a key and a value
            { 15843, 0 }, // StringListResponse.cs:56 the key
            { 15847, 0 }, // StringListResponse.cs:58 the key
            { 15851, 1 }, // StringListResponse.cs:58 the value
            { 15855, 7 }, // StringListResponse.cs:65 four values and three separators
            { 15859, 0 }, // StringListResponse.cs:66
            { 15863, 1 }, // StringListResponse.cs:67
            { 15867, 2 }, // StringListResponse.cs:68
            { 15871, 3 }, // StringListResponse.cs:69
            { 15875, 4 }, // StringListResponse.cs:70
            { 15879, 5 }, // StringListResponse.cs:71
            { 15883, 6 }, // StringListResponse.cs:72
            // KeyExchangeRequest3.cs
            { 15887, 16 }, // KeyExchangeRequest3.cs:19 x0104key1, a 16-byte key
            { 15891, 24 }, // KeyExchangeRequest3.cs:22 block encrypted with it
            { 15895, new byte[24] }, // KeyExchangeRequest3.cs:23
            { 15919, 3 }, // KeyExchangeRequest3.cs:32 three header bytes, as every login request
            { 15923, 0 }, // KeyExchangeRequest3.cs:33
            { 15927, 0x03 }, // KeyExchangeRequest3.cs:33
            { 15931, 0 }, // KeyExchangeRequest3.cs:34
            { 15935, 0x0104 }, // KeyExchangeRequest3.cs:10 command (reply 13721)
            // ClusterPacket.cs
            { 14197, 4 }, // ClusterPacket.cs:315 SenderIP: an IPv4 address, 4 bytes (same header as IncomingMessagePacket)
            { 14269, 2 }, // ClusterPacket.cs:326 x0C/x0E: skip the u16 that every other case reads before its blob; ChatMessage.ParseFrom then reads the u16-length header block itself
            { 14273, 0x02 }, // ClusterPacket.cs:381 MemberExitCluster x22Type 2 = removed by an admin, the only kind followed by the admin QQ (1 = left by itself)
            { 14301, 0x01 }, // ClusterPacket.cs:424 ClusterAdminChanged flag 1 = admin bit granted -> OR into Role; any other flag (0 = revoked) is AND-ed
            { 14305, 1 }, // ClusterPacket.cs:443 ClusterEvent: one type byte after the external id (as the other cases read), then the event time
            { 14309, 1 }, // ClusterPacket.cs:445 ClusterEvent: one byte between the event time and the QQ
            { 14313, 2 }, // ClusterPacket.cs:450 ClusterEvent XML header = the u16 read at :449, counted in the declared length
            { 14321, 0 }, // ClusterPacket.cs:534 x2E: text is read when its length byte textLength > 0, an empty text otherwise
            { 14325, 0x54 }, // ClusterPacket.cs:541 x2E CacheRecord.Type: the x54 token kind (property names); no code reads Type
            { 14333, 2 }, // ClusterPacket.cs:579 AddedToClusterInvite (group invite): the u16 read before the blob, like the ReadUInt16()+ReadBlob() of the other cases
            { 14337, 2 }, // ClusterPacket.cs:602 ClusterToken/x24: u16 before the blob, as in the other cases
            { 14341, 1 }, // ClusterPacket.cs:609 ClusterToken/x24: one byte skipped after memberKind
            { 14345, 1 }, // ClusterPacket.cs:613 memberKind 1 = the member is the current user, nothing read
            { 14349, 2 }, // ClusterPacket.cs:619 memberKind 2 = a member QQ follows (u32)
            { 14353, 1 }, // ClusterPacket.cs:637 memberKind 1 (self, :613) -> token keyed to the admin QQ
            { 14357, 0x57 }, // ClusterPacket.cs:640 CacheRecord.Type of the x57 token (admin-keyed); no code reads Type
            { 14361, 2 }, // ClusterPacket.cs:646 memberKind 2 (member QQ read at :622, so ClusterMember is non-null) -> token keyed to the member; distinct from 14353
            { 14365, 0x57 }, // ClusterPacket.cs:649 CacheRecord.Type of the x57 token (member-keyed): same token kind, only the key QQ differs
            { 14369, 2 }, // ClusterPacket.cs:660 AddMeFriend (friend added): u16 before the blob, as in the other cases
            { 14373, 2 }, // ClusterPacket.cs:670 x50: the u16 every body starts with
            { 14377, 4 }, // ClusterPacket.cs:671 x50: a fixed 4-byte field; the body ends there
            { 14381, 2 }, // ClusterPacket.cs:676 AddMeFriendNeedAuth (friend request): u16 before the blob, as in the other cases
            { 14385, 1 }, // ClusterPacket.cs:685 AddMeFriendNeedAuth: one byte between the request text and the nick length byte
            { 14389, 2 }, // ClusterPacket.cs:692 x6D: u16 before the blob, as in the other cases
            { 14393, 4 }, // ClusterPacket.cs:694 x6D: a u32 (the internal group id, like the ReadUInt32 at :704) before the external id
            { 14397, 2 }, // ClusterPacket.cs:702 x2201: u16 before the blob, as in the other cases
            { 14401, 0 }, // ClusterPacket.cs:709 x2201: SubType 0+1 = 1 carries the creation time and member list
            { 14405, 0 }, // ClusterPacket.cs:717 member loop starts at index 0 (Qq already added)
            { 14409, 1 }, // ClusterPacket.cs:719 member loop step 1 (one u32 per iteration); 14413 (4) on line 718
            { 14413, 4 }, // ClusterPacket.cs:718 at least 4 bytes left for one more u32 member id
            { 14417, 2 }, // ClusterPacket.cs:727 xD2: u16 before the blob, as in the other cases
            { 14421, 0x01 }, // ClusterPacket.cs:735 xD2 SubType 1 = silenced notice (byte, admin, time, member, u32)
            { 14425, 1 }, // ClusterPacket.cs:742 xD2: one byte before the member QQ, like the ReadByte() before the admin QQ at :736
            { 14429, 0x02 }, // ClusterPacket.cs:746 xD2 SubType 2 = signature blob; distinct from 14421
            { 14433, 2 }, // ClusterPacket.cs:750 signature blob: 2 leading bytes skipped
            { 14437, 0x00 }, // ClusterPacket.cs:753 signature marker 0x00 = no extra byte; any other marker skips one more byte
            // ClusterIM.cs
            { 8810, 1 }, // ClusterIM.cs:59 ParseMessage (x17): a single fragment, as the constructor default (TotalFragments = 1)
            { 8814, 0 }, // ClusterIM.cs:60 ParseMessage: fragment index 0, as the constructor default
            { 8906, 1 }, // ClusterIM.cs:266 Util.MapPath("gspath", CreateDirectory: true) so File.WriteAllBytes at :289 has its folder
            { 8930, 0xFF }, // ClusterIM.cs:312,314 image element: sub-record type 0xFF ends the record loop (the loop's only exit); distinct from 0x43 so the file-name record does not end it
            { 9012, 3 }, // ClusterIM.cs:360 XML record type inside element 12; = the 0x03 record CompressToPackets writes (:647), so its output decodes (02 -> ReadBool true -> zlib)
            { 9020, 16 }, // ClusterIM.cs:403 RegexOptions.Singleline, as the sibling patterns in ChatMessage.BuildFragments use
            { 9024, 3 }, // ClusterIM.cs:409 size of the face element written at :414-420 (new byte[3])
            { 9069, 16 }, // ClusterIM.cs:423 RegexOptions.Singleline (web-token pattern)
            { 9109, 16 }, // ClusterIM.cs:443 RegexOptions.Singleline (image pattern)
            { 9121, 5 }, // ClusterIM.cs:453 SendAndReceive timeout in seconds (QQClient.SendAndWait takes seconds; its default is 5)
            { 9129, 16 }, // ClusterIM.cs:475 RegexOptions.Singleline (file pattern)
            { 9177, 5 }, // ClusterIM.cs:491 SendAndReceive timeout in seconds for the direct upload
            { 9185, 30000 }, // ClusterIM.cs:505 FileTransferSession.ReceiveFile timeout, in milliseconds (its doc comment): 30 s
            { 9193, 16 }, // ClusterIM.cs:522 RegexOptions.Singleline (@all pattern)
            { 9205, 8 }, // ClusterIM.cs:537 @all element length: the space check at :532 reserves 2 + 6 = 8 bytes
            { 9209, new byte[] { 0x00, 0x00, 0x05, 0x00, 0x01, 0x00, 0x05, 0x01 } }, // ClusterIM.cs:538 @all element, 8 bytes (length 9205): tag 0x00 and u16 length 5 like the @member element (:556-567), its fixed 00 01 00 05, then 0x01 = all (the AtAll type DecodeContent reads at :232)
            { 9245, 16 }, // ClusterIM.cs:542 RegexOptions.Singleline (@member pattern)
            { 9348, 3 }, // ClusterIM.cs:657 CompressToPackets trailer length: one empty record (type + u16 0)
            { 9352, new byte[] { 0x00, 0x00, 0x00 } }, // ClusterIM.cs:658 trailer, 3 bytes (length 9348): record type 0 with an empty blob, which the element-12 reader (:353-374) skips
            { 9360, 0x0C }, // ClusterIM.cs:663 outer element type 12, the type DecodeContent reads XML records from (case 12)
            // ChatMessage.cs
            { 10292, new byte[] { 0x02, 0x00, 0x04, 0x01, 0x00, 0x00, 0x00 } }, // ChatMessage.cs:293 friend face element, 7 bytes (CreateArray(7) at :292): tag 0x02 (this writer uses tag 0x01 for text, :368), u16 length 4, sub-tag 0x01, 0x00; [5] face and [6] 160+n are overwritten at :294-295
            // ClusterAckResponse.cs
            { 13413, 0x2D }, // ClusterAckResponse.cs:10 never dispatched by PacketFactory; paired with ClusterAckRequest (literal 45 = 0x2D), as ClusterMessageSettingReply (53) pairs with ClusterMessageSettingRequest (53)
            // ClusterCommand.cs
            { 13228, 0x0002 }, // ClusterCommand.cs:9 command of every group request (= PacketFactory 13633+1)
            // ClusterCreateResponse.cs
            { 13358, 0x0C }, // ClusterCreateResponse.cs:11 own SubCommand = PacketFactory 13821
            // ClusterIdReply.cs
            { 13276, 0x06 }, // ClusterIdReply.cs:5 own SubCommand = PacketFactory 13817+2 = 0x04+2; answers GetExternalIdCommand (13272 = 0x06)
            // ClusterInfoRequest.cs
            { 13401, 0x01 }, // ClusterInfoRequest.cs:31 pooled byte after the sub-command (same shape as ClusterMessageExRequest 13445); the server skips it
            { 13405, 0 }, // ClusterInfoRequest.cs:32 pooled u32 before the group id; 0
            { 13409, 0x04 }, // ClusterInfoRequest.cs:7 group-info request; answered by GetClusterInfoReply (13264 = PacketFactory 13817 = 0x04)
            // ClusterInviteResponse.cs
            { 13441, 0x11 }, // ClusterInviteResponse.cs:11 own SubCommand = PacketFactory 13833
            // ClusterJoinReply.cs
            { 13314, 0x07 }, // ClusterJoinReply.cs:5 own SubCommand = PacketFactory 13817+3 = 0x04+3
            // ClusterJoinResponse.cs
            { 13397, 0x0D }, // ClusterJoinResponse.cs:11 own SubCommand = PacketFactory 13825
            // ClusterLeaveCommand.cs
            { 13318, 0x09 }, // ClusterLeaveCommand.cs:5 leave-group sub-command; distinct from every factory reply sub, so its reply is the generic SubCommandPacket (sub, code)
            // ClusterListReply.cs
            { 13322, 0 }, // ClusterListReply.cs:61 any nonzero group id (> 0) is taken
            { 13334, 0 }, // ClusterListReply.cs:78 ExternalId of a newly added group: 0 = not known yet (the sync reply / QQClient fills it in)
            { 13338, 0x0A }, // ClusterListReply.cs:9 own SubCommand = PacketFactory 13817+6 = 0x04+6
            // ClusterMemberUpdateRequest.cs
            { 13342, 0 }, // ClusterMemberUpdateRequest.cs:75 single QQ appended only when set (> 0)
            { 13346, 0x02 }, // ClusterMemberUpdateRequest.cs:15 member-update sub-command; distinct from every factory reply sub (reply = generic SubCommandPacket)
            // ClusterMembersRequest.cs
            { 13617, 0x3A }, // ClusterMembersRequest.cs:5 ClusterMembersRequest sub = ClusterMembersResponse 13613 = PacketFactory 13845
            // ClusterMembersResponse.cs
            { 13613, 0x3A }, // ClusterMembersResponse.cs:13 own SubCommand = PacketFactory 13845; = ClusterMembersRequest 13617
            // ClusterMessageExRequest.cs
            { 13445, 0x01 }, // ClusterMessageExRequest.cs:67 discussion message: pooled byte after the sub-command (same shape as ClusterInfoRequest 13401); server skips it
            { 13449, 0 }, // ClusterMessageExRequest.cs:68 discussion message: pooled u32 before the discussion id; 0
            { 13453, 2 }, // ClusterMessageExRequest.cs:72 body prefix length: a u16 (content type), as in ClusterMessageRequest 13362
            { 13457, 1 }, // ClusterMessageExRequest.cs:73 index of the low byte of that u16, inside the 2-byte array
            { 13461, 0x01 }, // ClusterMessageExRequest.cs:73 content type 0x0001 (low byte)
            { 13465, 22 }, // ClusterMessageExRequest.cs:78 fixed block after total/index: 22 bytes, the u16 + 8 + 12 that the inbound group IM has between index and time (ClusterIM.cs:112-115), as in 13374
            { 13469, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // ClusterMessageExRequest.cs:79 22-byte zero template (length 13465)
            { 13484, 0x2B }, // ClusterMessageExRequest.cs:14 discussion message sub-command; not a factory sub, so the reply is the generic SubCommandPacket
            // ClusterMessageRequest.cs
            { 13362, 2 }, // ClusterMessageRequest.cs:70 body prefix: a u16 (content type); mirrors the u16 before total/index in the inbound group IM (ClusterIM.cs:108)
            { 13366, 1 }, // ClusterMessageRequest.cs:71 index 1 = low byte of that u16, inside the 2-byte array of 13362
            { 13370, 0x01 }, // ClusterMessageRequest.cs:71 content type 0x0001
            { 13374, 22 }, // ClusterMessageRequest.cs:77 fixed block after total/index: 22 bytes = u16 + 8 + 12 as in the inbound body (ClusterIM.cs:112-115), so the outgoing body has the inbound layout from the u16 on (time, u32, font, elements)
            { 13378, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // ClusterMessageRequest.cs:78 22-byte zero template (length 13374)
            { 13393, 0x2A }, // ClusterMessageRequest.cs:14 group message sub-command; not a factory sub, so its reply is the generic SubCommandPacket (Data[0] sub, Data[1] code)
            // ClusterMessageSettingRequest.cs
            { 13572, new byte[] { 0x00, 0x00, 0x00, 0x00 } }, // ClusterMessageSettingRequest.cs:26 4-byte value (new Byte[4]) for DisableAllMessage: 0 = receive nothing, distinct from the 1 written otherwise
            // ClusterReplyResponse.cs
            { 13350, 0x2A }, // ClusterReplyResponse.cs:7 never dispatched by PacketFactory; reads only sub + code, the reply shape of the group message send, so = ClusterMessageRequest 13393
            // ClusterStatusRequest.cs
            { 13417, 2 }, // ClusterStatusRequest.cs:17 payload array length: 2 bytes, both set below
            { 13421, 0 }, // ClusterStatusRequest.cs:18 index 0: the request writes no sub-command byte, so d[0] carries it
            { 13425, 0x10 }, // ClusterStatusRequest.cs:18 d[0] = 0x10 = this request's SubCommand (13437), so the server sees the sub in first position
            { 13429, 1 }, // ClusterStatusRequest.cs:19 index 1, inside the 2-byte array
            { 13433, 0x01 }, // ClusterStatusRequest.cs:19 d[1] = 0x01 (a status/flag byte)
            { 13437, 0x10 }, // ClusterStatusRequest.cs:5 group-status sub-command; = d[0] (13425); distinct from every other sub
            // ClusterSubCommandRequest.cs
            { 13354, 0x0F }, // ClusterSubCommandRequest.cs:5 sub-only request; distinct from every other sub (reply = generic SubCommandPacket)
            // ClusterSyncReply.cs
            { 13520, 0x1D }, // ClusterSyncReply.cs:18 own SubCommand = PacketFactory 13837; TempSessionReply (literal 30) = 0x1D+1
            // ClusterListRequest.cs
            { 15955, 1 }, // ClusterListRequest.cs:16 command prefix length: 1 byte
            { 15959, new byte[] { 0x01 } }, // ClusterListRequest.cs:17 1-byte prefix (length 15955): 0x01
            { 15968, 0x0195 }, // ClusterListRequest.cs:9 command of the group-list request; a value distinct from every other command
            // GetClusterInfoReply.cs
            { 13252, 1 }, // GetClusterInfoReply.cs:60 GetClusterInfoReply: 1 byte (group type) between ExternalId and Creator
            { 13256, 2 }, // GetClusterInfoReply.cs:62 GetClusterInfoReply: 2 bytes between Creator and the name length byte
            { 13260, 2 }, // GetClusterInfoReply.cs:67 GetClusterInfoReply: 2 bytes between the name and the description length byte
            { 13264, 0x04 }, // GetClusterInfoReply.cs:7 own SubCommand = PacketFactory 13817; answers ClusterInfoRequest 13409
            // GetExternalIdCommand.cs
            { 13268, 0x0600 }, // GetExternalIdCommand.cs:27 u16 prefix written instead of the sub-command: high byte 0x06 = 13272 sits where the server reads the sub, low byte 0x00; answered by ClusterIdReply (0x06)
            { 13272, 0x06 }, // GetExternalIdCommand.cs:5 search-by-number sub-command = ClusterIdReply 13276 = PacketFactory 13817+2
            // BlackListCommand.cs
            { 13236, 0x01 }, // BlackListCommand.cs:57 ClusterSubCmd value 1 adds padding, Black flag and trailer
            { 13240, 2 }, // BlackListCommand.cs:59 padding, 2 zero bytes
            { 13244, 2 }, // BlackListCommand.cs:62 trailer, 2 zero bytes
            { 13248, 0x0E }, // BlackListCommand.cs:5 black-list sub-command; distinct from every other sub (reply = generic SubCommandPacket)
            // SendMessageCommand.cs
            { 13280, 0x01 }, // SendMessageCommand.cs:79 first base: x08SubCommand 0x01 = join request (token, padding, text, font); 0x02 = member-query branch (QQ, byte, token), 0x03 = member-message branch (QQ, text, token)
            { 13284, 0x04 }, // SendMessageCommand.cs:99 second base, >= 13280+3 so its values never fall into the first switch: 0x04 -> QQ, byte, token; 0x05 -> QQ, text, token
            { 13288, 2 }, // SendMessageCommand.cs:84 padding after the token blob: 2 zero bytes
            { 13292, 16 }, // SendMessageCommand.cs:87 font block length: 16 bytes, the FontStyle.WriteTo layout with an empty name
            { 13296, new byte[] { 0x0A, 0x00, 0x00, 0x00, 0x09, 0x00, 0x01, 0x03, 0x73, 0x79, 0x73, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // SendMessageCommand.cs:88 font, 16 bytes (length 13292): 0A, B G R 0, size 9, flag 0, 01 03 73 79 73 00 00, name length 0, 00 00 (what FontStyle.WriteTo writes and ReadFrom reads)
            { 13306, 0x00 }, // SendMessageCommand.cs:113 byte between the QQ and the token blob in the member-query variant: 0
            { 13310, 0x08 }, // SendMessageCommand.cs:7 join-auth / invite-accept sub-command; not a factory sub, reply = generic SubCommandPacket
            // CreateClusterReply.cs
            { 13232, 0x01 }, // CreateClusterReply.cs:7 own SubCommand = PacketFactory 13813
            // TempSessionReply.cs
            { 13528, 0x01 }, // TempSessionReply.cs:31 TokenType of the session a group reply hands over (Session.Read)
            // PacketFactory.cs
            { 13801, 0 }, // PacketFactory.cs:26 index of the sub-command byte in a group reply: Data[0], the byte every reply class skips first
            { 13813, 0x01 }, // PacketFactory.cs:27 CreateClusterReply; = 13232
            { 13817, 0x04 }, // PacketFactory.cs:31,33,35,37 GetClusterInfoReply; +2 = 0x06 ClusterIdReply 13276, +3 = 0x07 ClusterJoinReply 13314, +6 = 0x0A ClusterListReply 13338
            { 13821, 0x0C }, // PacketFactory.cs:39 ClusterCreateResponse; = 13358
            { 13825, 0x0D }, // PacketFactory.cs:41 ClusterJoinResponse; = 13397
            { 13833, 0x11 }, // PacketFactory.cs:43 ClusterInviteResponse; = 13441
            { 13837, 0x1D }, // PacketFactory.cs:45,47 ClusterSyncReply; = 13520; +1 = 0x1E = TempSessionReply literal 30
            { 13841, 0x2C }, // PacketFactory.cs:49 ClusterTokenReply; = its literal 44
            { 13845, 0x3A }, // PacketFactory.cs:51 ClusterMembersResponse; = 13613 = ClusterMembersRequest 13617
            // Pool values for the friend / temp-session / friend-list packet classes.
            // Templates are zero-filled.
            // FriendGroupListResponse.cs
            { 14101, 4 }, // FriendGroupListResponse.cs:17 fixed prefix skipped before the 1 byte and the group blobs (reply 0x0001)
            { 14105, 5 }, // FriendGroupListResponse.cs:22 loop while Remaining > 5: smallest group blob is u16 len + (u8, u8, u16 name len) = 6 bytes
            // KeyExchangeRequest2.cs
            { 14109, 10 }, // KeyExchangeRequest2.cs:15 payload length, 10 bytes
            { 14113, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // KeyExchangeRequest2.cs:16 fixed payload, 10 bytes (length from GetInt32(14109))
            { 14123, 0x0E31 }, // KeyExchangeRequest2.cs:7 command: a value outside every other command
            // RawDataRequest.cs
            { 14481, 0x001D }, // RawDataRequest.cs:11 command 0x001D (SessionKeyReply's code)
            // FriendListReply.cs
            { 14485, 0x01 }, // FriendListReply.cs:49 end marker: first byte 1 = last page
            { 14489, 6 }, // FriendListReply.cs:52 loop while Remaining > 6: smallest entry is u32 QQ + u8 status + u16 nick len = 7 bytes
            { 14493, 1 }, // FriendListReply.cs:77 Position = highest QQ of the page + 1, the StartPosition of the next FriendListRequest
            // FriendListRequest.cs
            { 14497, 0x01 }, // FriendListRequest.cs:30 leading byte before u32 StartPosition (sub-command "get page")
            { 14501, 0x0126 }, // FriendListRequest.cs:11 command 0x0126 = FriendListReply 13657
            // FriendInfoRequest.cs
            { 14505, 2 }, // FriendInfoRequest.cs:33 prefix length, 2 bytes
            { 14509, 0 }, // FriendInfoRequest.cs:34 index set in the prefix (inside length 2)
            { 14513, 0x01 }, // FriendInfoRequest.cs:34 byte stored at prefix[0]: sub-command "get info"
            { 14517, 4 }, // FriendInfoRequest.cs:37 trailing block length, 4 bytes
            { 14521, new byte[] { 0x00, 0x00, 0x00, 0x00 } }, // FriendInfoRequest.cs:38 trailing block template, 4 bytes (length from GetInt32(14517))
            { 14618, 0x0E32 }, // FriendInfoRequest.cs:13 command: a distinct value (so FriendDetailResponse 13745 is not its reply)
            // FriendRemarkReply.cs
            { 14622, 0 }, // FriendRemarkReply.cs:64 phase base, = FriendRemarkRequest 14630: phase 1 ("get remarks") reply carries the entries
            { 14626, 10000 }, // FriendRemarkReply.cs:85 QQ numbers <= 10000 (not user accounts) are not added to Friends
            // FriendRemarkRequest.cs
            { 14630, 0 }, // FriendRemarkRequest.cs:81 phase base (= 14622): SubCommand 1 = get remarks from NextQQ, 2 = set remark of QQ
            { 14634, 0x00 }, // FriendRemarkRequest.cs:84 byte before NextQQ (reserved)
            { 14638, 0x01 }, // FriendRemarkRequest.cs:86 byte after NextQQ: remark type 1 (the reply echoes a RemarkType byte, FriendRemarkReply.cs:70)
            { 14642, 0 }, // FriendRemarkRequest.cs:87 u32 after it: last update time 0 = send everything (reply starts with an update time, FriendRemarkReply.cs:68)
            { 14646, 0x003E }, // FriendRemarkRequest.cs:21 command 0x003E = FriendRemarkReply 13661+2
            // SendMessagePacket.cs
            { 15342, 1 }, // SendMessagePacket.cs:49 group-message sequence step
            { 15346, 0x7FFF }, // SendMessagePacket.cs:50 sequence mask (keeps it in 0..0x7FFF)
            { 15350, 1 }, // SendMessagePacket.cs:53 a zero sequence becomes 1
            { 15366, 18 }, // SendMessagePacket.cs:106 friend head length, 18 bytes
            { 15370, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // SendMessagePacket.cs:107 friend head template, 18 bytes (length from GetInt32(15366))
            { 15388, 0 }, // SendMessagePacket.cs:112 u32 written for Discussion/Mobile after the two ids
            { 15392, 0x0000 }, // SendMessagePacket.cs:137 fixed u16 after the time
            { 15408, 10 }, // SendMessagePacket.cs:146 friend body head length: 10 bytes, laid out like the pushed _9 body (4 bytes | u8 | u8 total | u8 index | u16 | u8 autoReply)
            { 15412, 4 }, // SendMessagePacket.cs:149 first index set in friendHead (< 10)
            { 15416, 0x01 }, // SendMessagePacket.cs:149 friendHead[4] = 1 (the u8 before the fragment fields)
            { 15420, 5 }, // SendMessagePacket.cs:150 second index set in friendHead (< 10)
            { 15424, 0x01 }, // SendMessagePacket.cs:150 friendHead[5] = 1: total fragments 1 (index friendHead[6] stays 0)
            { 15428, 4 }, // SendMessagePacket.cs:155 zero trailer after the friend text blob, 4 bytes
            { 15432, 4 }, // SendMessagePacket.cs:161 zero block before Receive in the TempSession layout, 4 bytes
            { 15436, 0 }, // SendMessagePacket.cs:163 fixed u32 after Receive in the TempSession layout
            { 15440, 2 }, // SendMessagePacket.cs:168 zero block before the fragment count in the Group layout, 2 bytes
            { 15444, 0x00 }, // SendMessagePacket.cs:178 byte after the group sequence
            { 15448, 9 }, // SendMessagePacket.cs:180 group font head length, 9 bytes
            { 15452, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // SendMessagePacket.cs:183 group font head template, 9 bytes (length from GetInt32(15448))
            { 15461, 2 }, // SendMessagePacket.cs:200 ipFlag block length, 2 bytes
            { 15465, new byte[] { 0x00, 0x01 } }, // SendMessagePacket.cs:201 ipFlag template, 2 bytes (length from GetInt32(15461)): u16 1 = "send IP" on
            { 15558, 0x0083 }, // SendMessagePacket.cs:33 command: send friend message 0x0083 = StatusResponse2 13725
            // IncomingMessagePacket.cs
            { 15562, 4 }, // IncomingMessagePacket.cs:131 sender IPv4 address, 4 bytes
            { 15566, 2 }, // IncomingMessagePacket.cs:144 b2 ("message type" field) after the u16 Type, 2 bytes
            { 15578, 2 }, // IncomingMessagePacket.cs:157 bytes skipped in the temp-session blob before TempSession.ReadFrom (u8 token type, u32 group, blob token), 2 bytes
            // RawDataPacket.cs
            { 15598, 0x0E33 }, // RawDataPacket.cs:18 command: a distinct value
            // TempSessionResponse.cs
            { 15676, 0x01 }, // TempSessionResponse.cs:73 service type whose reply carries a session (then TempSession.ReadFrom)
            { 15680, 0x01 }, // TempSessionResponse.cs:89 token type whose entries are matched by Receive
            { 15684, 0 }, // TempSessionResponse.cs:91 other token types never match, so RemoveAll keeps them (1 would wipe every other session)
            // SignatureRequest.cs
            { 15688, 4 }, // SignatureRequest.cs:33 prefix length, 4 bytes
            { 15692, new byte[] { 0x00, 0x00, 0x00, 0x00 } }, // SignatureRequest.cs:34 prefix template, 4 bytes (length from GetInt32(15688))
            { 15696, 0x0067 }, // SignatureRequest.cs:10 command 0x0067 = ReplyCodeResponse 13637
            // MessageSendRequest.cs
            { 15712, 0x001F }, // MessageSendRequest.cs:144 = (ushort)Layer.TempSession: temp messages get the 14-byte prefix
            { 15716, 0 }, // MessageSendRequest.cs:146 ExternalId threshold: 0 = no group known -> short prefix, any group -> long prefix
            { 15720, 14 }, // MessageSendRequest.cs:148 long-id prefix length, 14 bytes
            { 15724, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // MessageSendRequest.cs:149 long-id prefix template, 14 bytes (length from GetInt32(15720))
            { 15738, 14 }, // MessageSendRequest.cs:154 short-id prefix length, 14 bytes, the same size as the long-id prefix
            { 15742, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // MessageSendRequest.cs:155 short-id prefix template, 14 bytes (length from GetInt32(15738))
            { 15756, 0x001F }, // MessageSendRequest.cs:180 = (ushort)Layer.TempSession: only then is the text written
            { 15760, 12 }, // MessageSendRequest.cs:182 content header length, 12 bytes
            { 15764, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // MessageSendRequest.cs:183 content header template, 12 bytes (length from GetInt32(15760))
            { 15776, 9 }, // MessageSendRequest.cs:186 body prefix length, 9 bytes (the pushed type-4 body also has a 9-byte block before time+id, ChatMessage.cs:524)
            { 15780, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // MessageSendRequest.cs:187 body prefix template, 9 bytes (length from GetInt32(15776))
            { 15789, 1 }, // MessageSendRequest.cs:194 message counter step
            { 15793, 0x0083 }, // MessageSendRequest.cs:33 command: send temp message 0x0083 = StatusResponse2 13725
            // FriendSearchRequest.cs
            { 15943, 0x01 }, // FriendSearchRequest.cs:53 search type: by QQ number (FriendLookupReply reads it back as its first byte)
            { 15947, 0x02 }, // FriendSearchRequest.cs:59 search type: by name (distinct from 15943)
            { 15951, 0x003C }, // FriendSearchRequest.cs:10 command 0x003C = FriendLookupReply 13661
            // FriendListResponse.cs
            { 15972, 2 }, // FriendListResponse.cs:37 header skipped: sub-command echo + reply code, 2 bytes
            { 15976, 5 }, // FriendListResponse.cs:39 loop while Remaining > 5: smallest entry is u32 QQ + u16 nick len = 6 bytes
            // FriendListRequest2.cs
            { 15980, 2 }, // FriendListRequest2.cs:34 prefix length, 2 bytes (answered by a 2-byte header, FriendListResponse 15972)
            { 15984, 0 }, // FriendListRequest2.cs:35 index set in the prefix (< 2)
            { 15988, 0x01 }, // FriendListRequest2.cs:35 prefix[0] = 1: sub-command "get info of these QQs"
            { 15992, 0x0385 }, // FriendListRequest2.cs:11 command 0x0385 = FriendListResponse 13749+1
            // AddressBookPackets.cs: no ConstantPool ids.
            // ClientStatusRequest.cs
            { 16448, 1 }, // ClientStatusRequest.cs:121 prefix length: one byte, the protobuf tag 0x0A opening the outer field 1 (len-delimited)
            { 16452, 0 }, // ClientStatusRequest.cs:122 the only byte of the prefix
            { 16456, 0x0A }, // ClientStatusRequest.cs:122 tag of outer field 1, wire type 2; the length byte L1 follows
            { 16460, 18 }, // ClientStatusRequest.cs:125 L1 = 18 + len(encoded): marker(9) + L2(1) + tag 0x08(1) + QQ varint + suffix(7)
            { 16464, 9 }, // ClientStatusRequest.cs:127 marker length
            { 16468, new byte[] { 0x10, 0x00, 0x18, 0x00, 0x20, 0x00, 0x28, 0x00, 0x0A } }, // ClientStatusRequest.cs:128 marker, 9 bytes (length from GetInt32(16464)): fields 2-5 = 0 (not in ClientStatusEnvelope, skipped by protobuf), then 0x0A = ClientStatusEnvelope field 1 (ClientStatus)
            { 16477, 8 }, // ClientStatusRequest.cs:130 L2 = ClientStatus length = tag 0x08(1) + QQ varint + suffix(7)
            { 16481, 0x08 }, // ClientStatusRequest.cs:132 ClientStatus field 1 (QQ), wire type 0 varint; encoded QQ follows
            { 16485, 7 }, // ClientStatusRequest.cs:134 suffix length
            { 16489, new byte[] { 0x10, 0x00, 0x20, 0x00, 0x2A, 0x01, 0x00 } }, // ClientStatusRequest.cs:135 suffix, 7 bytes (length from GetInt32(16485)): field 2 time = 0, field 4 Unknown = 0 (both required), field 5 = one zero byte (not in the contract, skipped)
            { 16496, 2 }, // ClientStatusRequest.cs:143 header lead, 2 bytes as MediaUploadRequest.BuildHeader's { 34, 0 } (MediaUploadRequest.cs:155)
            { 16500, 0 }, // ClientStatusRequest.cs:144 first byte of it
            { 16504, 0x22 }, // ClientStatusRequest.cs:144 = 34, as MediaUploadRequest.cs:155
            { 16508, 3 }, // ClientStatusRequest.cs:146 u32 after ResultMask/MaxChunkSize = 3, as MediaUploadRequest.cs:156
            { 16512, 0 }, // ClientStatusRequest.cs:146 u32 = 0, as MediaUploadRequest.cs:157
            { 16516, 5 }, // ClientStatusRequest.cs:156 groups array: a u32 needs at most 5 base-128 (varint) groups; digits[k] = group k, k = 0 lowest
            { 16520, 0 }, // ClientStatusRequest.cs:157 group count starts at 0 (the lower branches test groups == 0)
            { 16524, 0x10000000 }, // ClientStatusRequest.cs:158 2^28: value needs a 5th 7-bit group
            { 16528, 4 }, // ClientStatusRequest.cs:159 group 4 (bits 28-31)
            { 16532, 0x10000000 }, // ClientStatusRequest.cs:159 divisor 2^28
            { 16536, 0x10000000 }, // ClientStatusRequest.cs:160 remainder mod 2^28
            { 16540, 5 }, // ClientStatusRequest.cs:161 five groups
            { 16544, 0x200000 }, // ClientStatusRequest.cs:163 2^21: a 4th group
            { 16548, 3 }, // ClientStatusRequest.cs:164 group 3 (bits 21-27)
            { 16552, 0x200000 }, // ClientStatusRequest.cs:164 divisor 2^21
            { 16556, 0x200000 }, // ClientStatusRequest.cs:165 remainder mod 2^21
            { 16560, 4 }, // ClientStatusRequest.cs:169 four groups
            { 16564, 0x4000 }, // ClientStatusRequest.cs:172 2^14: a 3rd group
            { 16568, 2 }, // ClientStatusRequest.cs:173 group 2 (bits 14-20)
            { 16572, 0x4000 }, // ClientStatusRequest.cs:173 divisor 2^14
            { 16576, 0x4000 }, // ClientStatusRequest.cs:174 remainder mod 2^14
            { 16580, 3 }, // ClientStatusRequest.cs:176 three groups
            { 16584, 0x80 }, // ClientStatusRequest.cs:179 2^7: a 2nd group
            { 16588, 1 }, // ClientStatusRequest.cs:180 group 1 (bits 7-13)
            { 16592, 0x80 }, // ClientStatusRequest.cs:180 divisor 2^7
            { 16596, 0 }, // ClientStatusRequest.cs:181 group 0 (bits 0-6)
            { 16600, 0x80 }, // ClientStatusRequest.cs:181 mod 2^7
            { 16604, 2 }, // ClientStatusRequest.cs:183 two groups
            { 16608, 0 }, // ClientStatusRequest.cs:187 lowest group is group 0 (same as :181)
            { 16612, 0x80 }, // ClientStatusRequest.cs:187 mod 2^7
            { 16616, 5 }, // ClientStatusRequest.cs:190 five-group case
            { 16620, 5 }, // ClientStatusRequest.cs:191 five parts
            { 16624, 0 }, // ClientStatusRequest.cs:192 part 0 = group 0 (protobuf varint: lowest group first)
            { 16628, 0 }, // ClientStatusRequest.cs:192 group 0
            { 16632, 0x80 }, // ClientStatusRequest.cs:193 continuation bit on every part but the last
            { 16636, 1 }, // ClientStatusRequest.cs:194 part 1
            { 16640, 1 }, // ClientStatusRequest.cs:194 group 1
            { 16644, 0x80 }, // ClientStatusRequest.cs:195 continuation bit
            { 16648, 2 }, // ClientStatusRequest.cs:196 part 2
            { 16652, 2 }, // ClientStatusRequest.cs:196 group 2
            { 16656, 0x80 }, // ClientStatusRequest.cs:197 continuation bit
            { 16660, 3 }, // ClientStatusRequest.cs:198 part 3
            { 16664, 3 }, // ClientStatusRequest.cs:198 group 3
            { 16668, 0x80 }, // ClientStatusRequest.cs:199 continuation bit
            { 16672, 4 }, // ClientStatusRequest.cs:200 part 4, the last
            { 16676, 4 }, // ClientStatusRequest.cs:200 group 4, highest, no continuation bit
            { 16680, 4 }, // ClientStatusRequest.cs:202 four-group case
            { 16684, 0 }, // ClientStatusRequest.cs:203 group 0 first
            { 16688, 0x80 }, // ClientStatusRequest.cs:204 continuation bit
            { 16692, 1 }, // ClientStatusRequest.cs:204 group 1
            { 16696, 0x80 }, // ClientStatusRequest.cs:205 continuation bit
            { 16700, 2 }, // ClientStatusRequest.cs:205 group 2
            { 16704, 0x80 }, // ClientStatusRequest.cs:206 continuation bit
            { 16708, 3 }, // ClientStatusRequest.cs:206 group 3, the last
            { 16712, 3 }, // ClientStatusRequest.cs:207 three-group case
            { 16716, 0 }, // ClientStatusRequest.cs:208 group 0 first
            { 16720, 0x80 }, // ClientStatusRequest.cs:209 continuation bit
            { 16724, 1 }, // ClientStatusRequest.cs:209 group 1
            { 16728, 0x80 }, // ClientStatusRequest.cs:210 continuation bit
            { 16732, 2 }, // ClientStatusRequest.cs:210 group 2, the last
            { 16736, 2 }, // ClientStatusRequest.cs:211 two-group case
            { 16740, 0 }, // ClientStatusRequest.cs:212 group 0 first
            { 16744, 0x80 }, // ClientStatusRequest.cs:213 continuation bit
            { 16748, 1 }, // ClientStatusRequest.cs:213 group 1, the last
            { 16752, 1 }, // ClientStatusRequest.cs:216 no group (value < 128): one zero byte, a well-formed varint
            { 16756, 0x0C60 }, // ClientStatusRequest.cs:90 command; a value distinct from every other command (header-1 and file family)
            // FileUploadHandler.cs
            { 17013, 1 }, // FileUploadHandler.cs:116 bytes skipped before SubCmd: one tag byte, mirroring the 0x12 MediaUploadRequest writes before SubCmd (MediaUploadRequest.cs:147)
            { 17017, 0 }, // FileUploadHandler.cs:127 SubCmd of the Target branch = 0: MediaUploadRequest sub 0 sends ImageInfo (field 3), answered by Target (field 3); width/height used here
            { 17021, 0 }, // FileUploadHandler.cs:139 loop starts at the first offered server
            { 17025, 5 }, // FileUploadHandler.cs:144 five format arguments (ip, token, size, QQ, group)
            { 17029, 0 }, // FileUploadHandler.cs:145 {0} server address
            { 17033, 1 }, // FileUploadHandler.cs:146 {1} token
            { 17037, 2 }, // FileUploadHandler.cs:147 {2} size
            { 17041, 3 }, // FileUploadHandler.cs:148 {3} own QQ
            { 17045, 4 }, // FileUploadHandler.cs:149 {4} group external id
            { 17049, 30000 }, // FileUploadHandler.cs:153 HTTP timeout in ms (HttpWebClient.Timeout, default 60000)
            { 17053, 1 }, // FileUploadHandler.cs:139 loop step, next server
            { 17057, 0x02 }, // FileUploadHandler.cs:168 message element type: picture (UploadSession.cs:153 writes 0x02 for its picture element; ClusterIM.DecodeContent case 2 is the picture)
            { 17061, 0 }, // FileUploadHandler.cs:169 u16 element length placeholder (patched at :223)
            { 17065, 0x01 }, // FileUploadHandler.cs:170 record tag 0x01: file name (blob)
            { 17069, 0x02 }, // FileUploadHandler.cs:172 record tag 0x02: file index
            { 17073, 4 }, // FileUploadHandler.cs:173 record length: the u32 file index
            { 17077, 0x03 }, // FileUploadHandler.cs:175 record tag 0x03: server address
            { 17081, 4 }, // FileUploadHandler.cs:176 record length: u32 address
            { 17085, 0 }, // FileUploadHandler.cs:179 first offered address
            { 17089, 0x04 }, // FileUploadHandler.cs:180 record tag 0x04: server port
            { 17093, 4 }, // FileUploadHandler.cs:181 record length: u32 port
            { 17097, 0 }, // FileUploadHandler.cs:183 first offered port
            { 17101, 22 }, // FileUploadHandler.cs:184 marker1 length
            { 17105, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // FileUploadHandler.cs:185 marker1, 22 bytes (length from GetInt32(17101)), zero template
            { 17127, 0x05 }, // FileUploadHandler.cs:187 record tag 0x05: width
            { 17131, 4 }, // FileUploadHandler.cs:188 record length: u32 width
            { 17135, 0x06 }, // FileUploadHandler.cs:190 record tag 0x06: height
            { 17139, 4 }, // FileUploadHandler.cs:191 record length: u32 height
            { 17143, 0x07 }, // FileUploadHandler.cs:193 record tag 0x07: size
            { 17147, 4 }, // FileUploadHandler.cs:194 record length: u32 size
            { 17151, 10 }, // FileUploadHandler.cs:199 marker2 length
            { 17155, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // FileUploadHandler.cs:200 marker2, 10 bytes (length from GetInt32(17151)), zero template
            { 17165, 0 }, // FileUploadHandler.cs:206 first offered address (as :179)
            { 17169, 25 }, // FileUploadHandler.cs:208 marker3 length
            { 17173, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // FileUploadHandler.cs:209 marker3, 25 bytes (length from GetInt32(17169)), zero template
            { 17198, 0x00 }, // FileUploadHandler.cs:212 terminator after the raw file name
            { 17202, 0x08 }, // FileUploadHandler.cs:213 record tag 0x08: inner path block (blob)
            { 17206, 1 }, // FileUploadHandler.cs:215 offset of the u16 length placeholder written at :169 (after the type byte)
            { 17210, 3 }, // FileUploadHandler.cs:219 element length = Count - 3 (type byte + u16 length)
            { 17214, 2 }, // FileUploadHandler.cs:223 SubCmd of the AltTarget branch = 2: MediaUploadRequest sub 2 sends VideoInfo (field 5), answered by AltTarget (field 5); ClusterIM.cs:448,480 always send 2
            { 17218, 0 }, // FileUploadHandler.cs:230 loop starts at the first offered server
            { 17222, 4 }, // FileUploadHandler.cs:235 four format arguments (ip, token, size, md5)
            { 17226, 0 }, // FileUploadHandler.cs:236 {0} server address
            { 17230, 1 }, // FileUploadHandler.cs:237 {1} token
            { 17234, 2 }, // FileUploadHandler.cs:238 {2} size
            { 17238, 3 }, // FileUploadHandler.cs:239 {3} md5 hex
            { 17242, 30000 }, // FileUploadHandler.cs:243 HTTP timeout in ms (as :153)
            { 17246, 1 }, // FileUploadHandler.cs:230 loop step, next server
            { 17250, 0x02 }, // FileUploadHandler.cs:258 message element type, as :168
            { 17254, 0 }, // FileUploadHandler.cs:259 u16 element length placeholder, as :169
            { 17258, 0x01 }, // FileUploadHandler.cs:260 record tag 0x01: file name, as :170
            { 17262, 44 }, // FileUploadHandler.cs:262 marker1 length
            { 17266, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // FileUploadHandler.cs:263 marker1, 44 bytes (length from GetInt32(17262)), zero template
            { 17310, 50 }, // FileUploadHandler.cs:266 marker2 length
            { 17314, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // FileUploadHandler.cs:267 marker2, 50 bytes (length from GetInt32(17310)), zero template
            { 17364, 0x00 }, // FileUploadHandler.cs:270 terminator after the raw file name, as :212
            { 17368, 0x08 }, // FileUploadHandler.cs:271 record tag 0x08: inner block, as :213
            { 17372, 1 }, // FileUploadHandler.cs:273 offset of the length placeholder, as :215
            { 17376, 3 }, // FileUploadHandler.cs:274 Count - 3, as :219
            // FileTransferSession.cs
            { 10985, 0x02 }, // FileTransferSession.cs:168 element type before the cached element's blob: picture/file element 0x02, as the header at :205
            { 10989, 1 }, // FileTransferSession.cs:175 minimum file length: any non-empty file
            { 10993, 0 }, // FileTransferSession.cs:179 AutoResetEvent starts unsignalled, so WaitOne at :195 really waits
            { 10997, 0 }, // FileTransferSession.cs:181 first resolved address
            { 11001, 8000 }, // FileTransferSession.cs:182 file server UDP port (one socket serves header 0x02 and 0x05)
            { 11005, 0x01 }, // FileTransferSession.cs:200 default file type byte
            { 11009, 5 }, // FileTransferSession.cs:202 StringComparison.OrdinalIgnoreCase for the file-name suffix
            { 11013, 0x02 }, // FileTransferSession.cs:204 file type for names with the special suffix, distinct from the default
            { 11017, 5 }, // FileTransferSession.cs:207 element header length
            { 11021, new byte[] { 0x02, 0x00, 0x00, 0x00, 0x01 } }, // FileTransferSession.cs:208 header template, 5 bytes (length from GetInt32(11017)): type 0x02, u16 length (not computed), 0x00, record tag 0x01 (file name blob follows), as FileUploadHandler.cs:168-171
            { 11026, 3 }, // FileTransferSession.cs:211 nameTail: tag + u16 length before the u32 FileIndex (as FileUploadHandler.cs:172-174)
            { 11030, 0 }, // FileTransferSession.cs:212 tag position
            { 11034, 0x02 }, // FileTransferSession.cs:212 record tag 0x02: file index
            { 11038, 2 }, // FileTransferSession.cs:213 low byte of the u16 length
            { 11042, 4 }, // FileTransferSession.cs:213 length 4 (u32 FileIndex follows)
            { 11046, 3 }, // FileTransferSession.cs:216 indexTail: tag + u16 length before the 4 address bytes
            { 11050, 0 }, // FileTransferSession.cs:217 tag position
            { 11054, 0x03 }, // FileTransferSession.cs:217 record tag 0x03: server address
            { 11058, 2 }, // FileTransferSession.cs:218 low byte of the u16 length
            { 11062, 4 }, // FileTransferSession.cs:218 length 4 (IPv4 bytes follow)
            { 11066, 13 }, // FileTransferSession.cs:221 serverTail length
            { 11070, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // FileTransferSession.cs:224 serverTail template, 13 bytes (length from GetInt32(11066)), zero
            { 11083, 0 }, // FileTransferSession.cs:225 file type goes in byte 0 of serverTail (< 13)
            { 11087, 24 }, // FileTransferSession.cs:228 keyTail length
            { 11091, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // FileTransferSession.cs:229 keyTail template, 24 bytes (length from GetInt32(11087)), zero
            { 11115, 0 }, // FileTransferSession.cs:230 file type goes in byte 0 of keyTail (< 24)
            { 11119, 0 }, // FileTransferSession.cs:238 BitConverter start index: the 4 address bytes
            { 11123, 9 }, // FileTransferSession.cs:240 trailer length
            { 11127, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 } }, // FileTransferSession.cs:241 trailer template, 9 bytes (length from GetInt32(11123)), zero
            { 11136, 0x00 }, // FileTransferSession.cs:245 terminator after the raw file name (as FileUploadHandler.cs:216)
            { 11140, 2 }, // FileTransferSession.cs:254 AddressFamily.InterNetwork
            { 11144, 2 }, // FileTransferSession.cs:255 SocketType.Dgram (UDP, as the main connection; SocketConnection's TCP path drops 68 bytes per read)
            { 11148, 17 }, // FileTransferSession.cs:256 ProtocolType.Udp
            { 11152, 0 }, // FileTransferSession.cs:266 connection failed: succeeded = false
            { 11156, 0x0900 }, // FileTransferSession.cs:275 base of the header-2 file family: +0 MenuRecord/FileInfoRequest, +1 TransferStatusResponse/FileOfferRequest, +2 FileProgressReply, +3 FileUploadResult (also Replies.cs:178, :237); header 0x05 has its own dispatch, so 0x0902 beside the header-1 literal 0x0902 is harmless
            { 11160, 0 }, // FileTransferSession.cs:280 first address in the MenuRecord
            { 11164, 8000 }, // FileTransferSession.cs:284 data server UDP port, as :182
            { 11168, 1 }, // FileTransferSession.cs:315 block index step
            { 11172, 1 }, // FileTransferSession.cs:325 block index step
            { 11176, 1 }, // FileTransferSession.cs:340 block index step
            { 11180, 1 }, // FileTransferSession.cs:351 block index step
            { 11184, 1 }, // FileTransferSession.cs:361 final status: succeeded = true
            { 11188, 1 }, // FileTransferSession.cs:47 MapPath CreateDirectory = true (MapPath's default)
            { 11192, 1 }, // FileTransferSession.cs:58 MapPath CreateDirectory = true
            { 11196, 0 }, // FileTransferSession.cs:72 succeeded starts false, so a timeout returns null (:196)
            { 11200, 16 }, // FileTransferSession.cs:77 random session key, 16 bytes like every key
            // FileUploadPacket.cs
            { 16906, 1 }, // FileUploadPacket.cs:46 MapPath CreateDirectory = true (MapPath's default)
            { 16989, 2 }, // FileUploadPacket.cs:124 header lead, 2 bytes as MediaUploadRequest.cs:155 { 34, 0 }
            { 16993, 0 }, // FileUploadPacket.cs:125 first byte
            { 16997, 0x22 }, // FileUploadPacket.cs:125 = 34, as MediaUploadRequest.cs:155
            { 17001, 3 }, // FileUploadPacket.cs:129 u32 = 3, as MediaUploadRequest.cs:156
            { 17005, 0 }, // FileUploadPacket.cs:130 u32 = 0, as MediaUploadRequest.cs:157
            { 17009, 0x0352 }, // FileUploadPacket.cs:9 FileUploadPacket command (reply CaptchaUploadPacket 13777)
            // ServerRouteResponse.cs
            { 15996, 1 }, // ServerRouteResponse.cs:111 one byte skipped after the sub-command: the reply code (ReplyCode is never set)
            { 16000, 2 }, // ServerRouteResponse.cs:115 two bytes skipped after the address: the server port (UploadSession.cs:140 connects to 8080 regardless)
            { 16004, 1 }, // ServerRouteResponse.cs:116 case 0 = Direction.Upload (1, Protocol.cs:155), the tokens UploadSession.cs:135-136 reads; case 1 = sub-command 2
            // FileDataBlockRequest.cs
            { 14085, 0x0902 }, // FileDataBlockRequest.cs:11 command, base+2 of the file family
            { 14089, 1 }, // FileDataBlockRequest.cs:11 flag passed to RequestPacket (ignored there); true as FileInfoRequest passes (Replies.cs:178)
            // FileBlockRequest.cs
            { 14077, 0x0902 }, // FileBlockRequest.cs:10 command, base+2 of the file family, answered by FileProgressReply (case 2)
            { 14081, 1 }, // FileBlockRequest.cs:10 flag passed to RequestPacket (ignored there); true as FileInfoRequest passes
            // MediaUploadRequest.cs, UploadSession.cs: no ConstantPool ids
            // MainForm.cs
            { 5286, 0 }, // MainForm.cs:63 status-change log entry: array passed with no slot filled
            { 5290, 0 }, // MainForm.cs:64 admin QQ notice: array passed with no slot filled (SendAdminQQMessage sends the format verbatim)
            { 5294, 2 }, // MainForm.cs:70 error entry of format 49045: message, stack trace (2 slots filled)
            { 5298, 0 }, // MainForm.cs:71 slot: ex.Message
            { 5302, 1 }, // MainForm.cs:72 slot: ex.StackTrace
            { 5306, 2 }, // MainForm.cs:90 verify-request log: message, image file
            { 5310, 0 }, // MainForm.cs:91 slot: e.Message
            { 5314, 1 }, // MainForm.cs:92 slot: e.ImageFile
            { 5318, 1 }, // MainForm.cs:102 DialogResult.OK: the code is sent only when the operator confirms (VerifyCodeForm's OK button)
            { 5322, 2 }, // MainForm.cs:109 dialog/SendVerifyCode error entry: message, stack trace
            { 5326, 0 }, // MainForm.cs:110 slot: ex.Message
            { 5330, 1 }, // MainForm.cs:111 slot: ex.StackTrace
            { 5334, 2 }, // MainForm.cs:117 outer error entry: message, stack trace
            { 5338, 0 }, // MainForm.cs:118 slot: ex2.Message
            { 5342, 1 }, // MainForm.cs:119 slot: ex2.StackTrace
            { 5346, 2 }, // MainForm.cs:137 login log: account QQ, assembly version
            { 5350, 0 }, // MainForm.cs:138 slot: User.QQ
            { 5354, 1 }, // MainForm.cs:139 slot: version
            { 5358, 3 }, // MainForm.cs:151 shared error format 49231: handler name, message, stack trace
            { 5362, 0 }, // MainForm.cs:152 slot: handler name
            { 5366, 1 }, // MainForm.cs:153 slot: ex.Message
            { 5370, 2 }, // MainForm.cs:154 slot: ex.StackTrace
            { 5374, 1 }, // MainForm.cs:183 connection-lost log: reason only
            { 5378, 0 }, // MainForm.cs:184 slot: e.Message
            { 5382, 2 }, // MainForm.cs:191 mail log: admin addresses, text
            { 5386, 0 }, // MainForm.cs:192 slot: AdminEmails
            { 5390, 1 }, // MainForm.cs:193 slot: mail text
            { 5394, 3 }, // MainForm.cs:200 shared error format 49231: handler name, message, stack trace
            { 5398, 0 }, // MainForm.cs:201 slot: handler name
            { 5402, 1 }, // MainForm.cs:202 slot: ex.Message
            { 5406, 2 }, // MainForm.cs:203 slot: ex.StackTrace
            { 5410, 0 }, // MainForm.cs:211 AccessFlags none: a lost connection closes without asking or restarting
            { 8250, 1 }, // MainForm.cs:23 initial AccessFlags.Confirm: ask before closing
            { 8254, 1 }, // MainForm.cs:27 logShown on: AppendLog writes lines to the log box only when set
            { 8258, 0 }, // MainForm.cs:28 tradeCount starts at 0
            { 8262, 0 }, // MainForm.cs:32 cardCount starts at 0 (card list count/offset; 0 makes QueryPage count)
            { 8266, 0 }, // MainForm.cs:36 userCount starts at 0 (user count; 0 makes QueryPage count, as MainForm.CardSearchAndUsers.cs resets it)
            // MainForm.ClientEvents.cs
            { 5414, 0 }, // MainForm.ClientEvents.cs:36 licence-expired admin notice: array passed with no slot filled
            { 5418, 3 }, // MainForm.ClientEvents.cs:45 shared error format: handler name, message, stack trace
            { 5422, 0 }, // MainForm.ClientEvents.cs:46 slot: handler name (comment: first slot names the handler)
            { 5426, 1 }, // MainForm.ClientEvents.cs:47 slot: ex.Message
            { 5430, 2 }, // MainForm.ClientEvents.cs:48 slot: ex.StackTrace
            { 5434, 2 }, // MainForm.ClientEvents.cs:76 friend-auth request log: QQ, message
            { 5438, 0 }, // MainForm.ClientEvents.cs:77 slot: QQ
            { 5442, 1 }, // MainForm.ClientEvents.cs:78 slot: request message
            { 5446, 1 }, // MainForm.ClientEvents.cs:80 AgreeFriendInvite type byte: accept (comment: every request is accepted); no surviving enum, 1 by analogy with the agree bool at :170
            { 5450, 3 }, // MainForm.ClientEvents.cs:85 shared error format: handler name, message, stack trace
            { 5454, 0 }, // MainForm.ClientEvents.cs:86 slot: handler name
            { 5458, 1 }, // MainForm.ClientEvents.cs:87 slot: ex.Message
            { 5462, 2 }, // MainForm.ClientEvents.cs:88 slot: ex.StackTrace
            { 5466, 1 }, // MainForm.ClientEvents.cs:112 new-friend log: QQ only
            { 5470, 0 }, // MainForm.ClientEvents.cs:113 slot: QQ
            { 5474, 0 }, // MainForm.ClientEvents.cs:123 SendMessage last bool false (as the friend reply in MainForm.Replies.cs:40)
            { 5478, 2 }, // MainForm.ClientEvents.cs:125 greeting log: QQ, reply
            { 5482, 0 }, // MainForm.ClientEvents.cs:126 slot: QQ
            { 5486, 1 }, // MainForm.ClientEvents.cs:127 slot: reply
            { 5490, 1 }, // MainForm.ClientEvents.cs:131 Cancel = true after the greeting was sent (comment)
            { 5494, 3 }, // MainForm.ClientEvents.cs:137 shared error format: handler name, message, stack trace
            { 5498, 0 }, // MainForm.ClientEvents.cs:138 slot: handler name
            { 5502, 1 }, // MainForm.ClientEvents.cs:139 slot: ex.Message
            { 5506, 2 }, // MainForm.ClientEvents.cs:140 slot: ex.StackTrace
            { 5510, 1 }, // MainForm.ClientEvents.cs:170 agree = true: an invite from a listed admin is accepted
            { 5514, 3 }, // MainForm.ClientEvents.cs:177 shared error format: handler name, message, stack trace
            { 5518, 0 }, // MainForm.ClientEvents.cs:178 slot: handler name
            { 5522, 1 }, // MainForm.ClientEvents.cs:179 slot: ex.Message
            { 5526, 2 }, // MainForm.ClientEvents.cs:180 slot: ex.StackTrace
            { 5530, 3 }, // MainForm.ClientEvents.cs:205 temp-message log: QQ, external id (or fixed text), message
            { 5534, 0 }, // MainForm.ClientEvents.cs:206 slot: QQ
            { 5538, 1 }, // MainForm.ClientEvents.cs:209 slot: external id or fixed text
            { 5542, 0 }, // MainForm.ClientEvents.cs:209 threshold 0: any group number is logged, an unset (0) one gets the fixed text
            { 5546, 2 }, // MainForm.ClientEvents.cs:210 slot: message
            { 5550, 2 }, // MainForm.ClientEvents.cs:217 old-message log: QQ, message
            { 5554, 0 }, // MainForm.ClientEvents.cs:218 slot: QQ
            { 5558, 1 }, // MainForm.ClientEvents.cs:219 slot: message
            { 5562, 1 }, // MainForm.ClientEvents.cs:227 BuildReply kind for a temp message: non-zero (no friend-only DefaultReply, protocol.md 8.2) and not above 10000 (a fixed id is not a group number; the reply already goes out through SendTempMessage with the real ExternalId)
            { 5566, 2 }, // MainForm.ClientEvents.cs:237 reply log: QQ, reply
            { 5570, 0 }, // MainForm.ClientEvents.cs:238 slot: QQ
            { 5574, 1 }, // MainForm.ClientEvents.cs:239 slot: reply
            { 5578, 1 }, // MainForm.ClientEvents.cs:241 Cancel = true after a reply was sent
            { 5582, 3 }, // MainForm.ClientEvents.cs:248 shared error format: handler name, message, stack trace
            { 5586, 0 }, // MainForm.ClientEvents.cs:249 slot: handler name
            { 5590, 1 }, // MainForm.ClientEvents.cs:250 slot: ex.Message
            { 5594, 2 }, // MainForm.ClientEvents.cs:251 slot: ex.StackTrace
            { 5598, 3 }, // MainForm.ClientEvents.cs:276 discussion-message log: QQ, discussion id, message
            { 5602, 0 }, // MainForm.ClientEvents.cs:277 slot: QQ
            { 5606, 1 }, // MainForm.ClientEvents.cs:280 slot: ClusterId
            { 5610, 2 }, // MainForm.ClientEvents.cs:281 slot: message
            { 5614, 2 }, // MainForm.ClientEvents.cs:286 old-message log: discussion id, message
            { 5618, 0 }, // MainForm.ClientEvents.cs:287 slot: ClusterId
            { 5622, 1 }, // MainForm.ClientEvents.cs:288 slot: message
            { 5626, 1 }, // MainForm.ClientEvents.cs:293 BuildReply kind for a discussion: non-zero (default reply is friend-only, protocol.md 8.2), not above 10000 (no temp-session send to a fake group)
            { 5630, 2 }, // MainForm.ClientEvents.cs:299 reply log: QQ, reply
            { 5634, 0 }, // MainForm.ClientEvents.cs:300 slot: QQ
            { 5638, 1 }, // MainForm.ClientEvents.cs:301 slot: reply
            { 5642, 1 }, // MainForm.ClientEvents.cs:303 Cancel = true after a reply was sent
            { 5646, 3 }, // MainForm.ClientEvents.cs:310 shared error format: handler name, message, stack trace
            { 5650, 0 }, // MainForm.ClientEvents.cs:311 slot: handler name
            { 5654, 1 }, // MainForm.ClientEvents.cs:312 slot: ex.Message
            { 5658, 2 }, // MainForm.ClientEvents.cs:313 slot: ex.StackTrace
            { 5662, 3 }, // MainForm.ClientEvents.cs:338 group-message log: member, group, message
            { 5666, 0 }, // MainForm.ClientEvents.cs:339 slot: ClusterMember
            { 5670, 1 }, // MainForm.ClientEvents.cs:340 slot: Cluster
            { 5674, 2 }, // MainForm.ClientEvents.cs:341 slot: message
            { 5678, 3 }, // MainForm.ClientEvents.cs:350 old-message log: member, group, message
            { 5682, 0 }, // MainForm.ClientEvents.cs:351 slot: ClusterMember
            { 5686, 1 }, // MainForm.ClientEvents.cs:352 slot: Cluster
            { 5690, 2 }, // MainForm.ClientEvents.cs:353 slot: message
            { 5694, 0 }, // MainForm.ClientEvents.cs:366 SendClusterMessage first bool off (plain send, no surviving meaning, cf. SendMessage's false)
            { 5698, 0 }, // MainForm.ClientEvents.cs:366 SendClusterMessage second bool off (plain send, no surviving meaning)
            { 5702, 3 }, // MainForm.ClientEvents.cs:368 group reply log: group, member, reply
            { 5706, 0 }, // MainForm.ClientEvents.cs:369 slot: Cluster
            { 5710, 1 }, // MainForm.ClientEvents.cs:370 slot: ClusterMember
            { 5714, 2 }, // MainForm.ClientEvents.cs:371 slot: reply
            { 5718, 1 }, // MainForm.ClientEvents.cs:373 Cancel = true after a reply was sent
            { 5722, 3 }, // MainForm.ClientEvents.cs:381 shared error format: handler name, message, stack trace
            { 5726, 0 }, // MainForm.ClientEvents.cs:382 slot: handler name
            { 5730, 1 }, // MainForm.ClientEvents.cs:383 slot: ex.Message
            { 5734, 2 }, // MainForm.ClientEvents.cs:384 slot: ex.StackTrace
            // MainForm.Window.cs
            { 5914, 0 }, // MainForm.Window.cs:50 load log entry: array passed with no slot filled
            { 5918, 2099 }, // MainForm.Window.cs:53 expiry years after 2099 show the "never expires" text
            { 5922, 0 }, // MainForm.Window.cs:55 accountCombo.SelectedIndex: first item
            { 5926, 0 }, // MainForm.Window.cs:56 fieldComboBox.SelectedIndex: first item (empty filter, all cards)
            { 5930, 1 }, // MainForm.Window.cs:57 ReloadTrades: page 1
            { 5934, 1 }, // MainForm.Window.cs:58 ReloadCards: page 1
            { 5938, 1 }, // MainForm.Window.cs:59 LoadUsers: page 1
            { 5942, 1000 }, // MainForm.Window.cs:63 QuerySleep seconds to milliseconds
            { 5946, 1 }, // MainForm.Window.cs:65 queryTimer.Enabled = true
            { 5962, 0 }, // MainForm.Window.cs:115 restore: FormWindowState.Normal
            { 5966, 0 }, // MainForm.Window.cs:116 restore: tray icon hidden
            { 5970, 1 }, // MainForm.Window.cs:117 restore: shown in taskbar
            { 5974, 0 }, // MainForm.Window.cs:130 tray double-click restore: FormWindowState.Normal
            { 5978, 0 }, // MainForm.Window.cs:131 tray icon hidden
            { 5982, 1 }, // MainForm.Window.cs:132 shown in taskbar
            { 5986, 1 }, // MainForm.Window.cs:146 FormWindowState.Minimized
            { 5990, 1 }, // MainForm.Window.cs:148 minimised: tray icon visible
            { 5994, 0 }, // MainForm.Window.cs:149 minimised: not in taskbar
            { 5998, 30000 }, // MainForm.Window.cs:206 log box limit in characters
            { 6002, 10000 }, // MainForm.Window.cs:208 tail kept when the limit is passed
            { 6006, 0 }, // MainForm.Window.cs:214 format only when at least one argument is given
            { 6010, 1 }, // MainForm.Window.cs:250 AccessFlags.Confirm: ask before closing
            { 6014, 2 }, // MainForm.Window.cs:254 AccessFlags.Restart: restart wording
            { 6018, 1 }, // MainForm.Window.cs:254 MessageBoxButtons.OKCancel
            { 6022, 32 }, // MainForm.Window.cs:254 MessageBoxIcon.Question
            { 6026, 1 }, // MainForm.Window.cs:254 DialogResult.OK is the expected answer
            { 6030, 1 }, // MainForm.Window.cs:256 e.Cancel = true when the answer is not OK
            { 6034, 2 }, // MainForm.Window.cs:260 AccessFlags.Restart: start a new instance
            { 6038, 0 }, // MainForm.Window.cs:270 Environment.Exit(0)
            { 6042, 1 }, // MainForm.Window.cs:281 back to the initial AccessFlags.Confirm
            { 6046, 1 }, // MainForm.Window.cs:320 account.AutoLogin = true
            { 6050, 0 }, // MainForm.Window.cs:352 AppendFormat: array passed with no slot filled
            { 6054, 3 }, // MainForm.Window.cs:366 AccessFlags.Confirm | Restart: the restart menu item
            { 6058, 16 }, // MainForm.Window.cs:375 CSharpBinderFlags.ConvertExplicit (cast of CreateShortcut's dynamic result)
            { 6062, 16 }, // MainForm.Window.cs:377 Environment.SpecialFolder.DesktopDirectory: shortcut on the desktop
            { 6066, 1 }, // MainForm.Window.cs:380 shortcut WindowStyle 1: normal window
        };

        internal static int GetInt32(int id) { return (int)Table[id]; }

        internal static void FillArray(byte[] dst, int id)
        {
            var src = (byte[])Table[id];
            Array.Copy(src, dst, Math.Min(src.Length, dst.Length));
        }
    }
}

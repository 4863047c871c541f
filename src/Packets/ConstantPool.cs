using System;
using System.Collections.Generic;

namespace Packets
{
    /// <summary>
    /// The program's table of numbers and byte arrays, keyed by the id its call sites pass.
    /// The Get methods read a number; the Fill methods copy an array into the destination.
    /// Each value was worked out from the call site named beside it.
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
            // PacketFactory.cs (commands: shared/notes/commands.csv)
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
            { 13705, 0x0000 }, // PacketFactory.cs:125 the one code that builds no packet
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
            // App.cs (TokenRequest, StatusRequest)
            { 14127, 0x00AE }, // App.cs:8 TokenRequest command (reply 13641)
            { 14131, 18 }, // App.cs:71 padding when no status text
            { 14135, new byte[18] }, // App.cs:72 zero padding
            { 14153, 0x7FFF }, // App.cs:79 the status-text sequence wraps here
            { 14157, 1 }, // App.cs:81 and starts again at 1
            { 14161, 1 }, // App.cs:84 step
            { 14165, 2 }, // App.cs:87 header before the text
            { 14169, 0 }, // App.cs:88 first byte of it
            { 14173, 0x01 }, // App.cs:88 set to 1
            { 14177, 8 }, // App.cs:94 trailer after the text
            { 14181, new byte[8] }, // App.cs:95 zero trailer
            { 14189, 0x00EC }, // App.cs:55 StatusRequest command (reply StatusResponse 13733)
            { 14193, 1 }, // App.cs:52 first status-text sequence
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
            { 15606, 11 }, // LoginRequest2.cs:18 leading template
            { 15610, new byte[11] }, // LoginRequest2.cs:19
            { 15621, 0x01 }, // LoginRequest2.cs:25
            { 15625, 0x02 }, // LoginRequest2.cs:27
            { 15629, 23 }, // LoginRequest2.cs:30 trailing template
            { 15633, new byte[23] }, // LoginRequest2.cs:31
            { 15656, 3 }, // LoginRequest2.cs:43 three header bytes, as every login request
            { 15660, 0 }, // LoginRequest2.cs:44 first of them
            { 15664, 0x03 }, // LoginRequest2.cs:44 set to 3
            { 15668, 0 }, // LoginRequest2.cs:45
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
        };

        internal static int Get(int id) { return (int)Table[id]; }
        internal static int GetInt(int id) { return Get(id); }
        internal static int GetInt32(int id) { return Get(id); }
        internal static int GetValue(int id) { return Get(id); }

        internal static void Fill(byte[] dst, int id)
        {
            var src = (byte[])Table[id];
            Array.Copy(src, dst, Math.Min(src.Length, dst.Length));
        }
        internal static void FillArray(byte[] dst, int id) { Fill(dst, id); }
        internal static void FillBytes(byte[] dst, int id) { Fill(dst, id); }
        internal static void InitializeArray(byte[] dst, int id) { Fill(dst, id); }
    }
}

namespace Packets {
  // Small helpers like those in CastHelpers.cs.
  sealed class DefaultPacketHolder {
  /// <summary>
  /// Static field shared by all threads and all callers. It stays null until assigned, and every
  /// assignment replaces the previous value for everyone.
  /// </summary>
  internal static InboundPacket Packet;
 }
  sealed class StringArrayConcatenator {
  internal static string Concat( string[] values ) {
  // Null elements count as empty and an empty array yields an empty string. A null array throws
  // ArgumentNullException.
  return string.Concat(values );
  }
  }
  sealed class UIntArrayFactory {
  internal static uint[] CreateArray( int length ) {
  return new uint[length ];
  }
  }
  sealed class ByteArrayFactory {
  internal static byte[] CreateArray( int length ) {
  return new byte[length ];
  }
  }
  sealed class StringArrayCreator {
  internal static string[] CreateArray( int length ) {
  return new string[length ];
  }
  }
  sealed class ObjectArrayCreator {
  internal static object[] CreateArray( int length ) {
  return new object[length ];
  }
  }
  sealed class ByteArrayLength {
  internal static nuint GetLength( byte[] array ) {
  return (nuint)array.Length ;
  }
  }
  sealed class StringArrayLength {
  internal static int GetLength( string[] array ) {
  return array.Length ;
  }
  }
  sealed class SubCommandPacketCaster {
  internal static SubCommandPacket SafeCast( InboundPacket value ) {
  return value as SubCommandPacket ;
  }
  }
  sealed class MediaUploadRequestCaster {
  internal static MediaUploadRequest SafeCast( PacketBase value ) {
  return value as MediaUploadRequest ;
  }
  }
  sealed class ServerRouteResponseCaster {
  internal static ServerRouteResponse SafeCast( InboundPacket value ) {
  return value as ServerRouteResponse ;
  }
  }
  sealed class RawResponseCaster {
  // Acknowledgements expect no reply, so SocketConnection does not track them.
  internal static RawResponse SafeCast( PacketBase value ) {
  return value as RawResponse ;
  }
  }
  sealed class MenuRecordCaster {
  internal static MenuRecord SafeCast( InboundPacket value ) {
  return value as MenuRecord ;
  }
  }
  sealed class ObjectAsCaptchaUploadPacket {
  internal static CaptchaUploadPacket TryCast( InboundPacket value ) {
  return value as CaptchaUploadPacket ;
  }
  }
  sealed class ObjectAsTransferStatusResponse {
  internal static TransferStatusResponse TryCast( InboundPacket value ) {
  return value as TransferStatusResponse ;
  }
  }
  sealed class ObjectArrayLength {
  internal static nuint GetLength( object[] array ) {
  return (nuint)array.Length ;
  }
  }
  sealed class ObjectAsCard {
  internal static Dapper.Card TryCast( object value ) {
  return value as Dapper.Card ;
  }
  }
  sealed class ObjectToQQStatus {
  internal static ValdaRio.Framework.QQStatus UnboxTo( object value ) {
  return(ValdaRio.Framework.QQStatus )value;
  }
  }
  sealed class ObjectToWshShell {
  internal static IWshRuntimeLibrary.WshShell Cast( object value ) {
  return(IWshRuntimeLibrary.WshShell )value;
  }
  }
  sealed class ToolStripMenuItemCaster {
  internal static System.Windows.Forms.ToolStripMenuItem SafeCast( object value ) {
  return value as System.Windows.Forms.ToolStripMenuItem ;
  }
  }
  sealed class QQStatusTypeHandle {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( ValdaRio.Framework.QQStatus).TypeHandle ;
  }
  }
  sealed class ObjectAsString {
  internal static string TryCast( object value ) {
  return value as string ;
  }
  }
  sealed class StringHolder {
  internal static string Text = "" ;
  }
  sealed class ThreadStartHolder {
  internal static System.Threading.ThreadStart ThreadStart ;
  }
  sealed class FontStyleHolder {
  internal static ValdaRio.Framework.Entities.FontStyle FontStyle ;
  }
  sealed class StringMapHolder {
  internal static System.Collections.Generic.Dictionary<string,string> StringMap ;
  }
  sealed class AccountFilterHolder {
  internal static System.Func<Dapper.Account,bool> AccountFilter ;
  }
  sealed class IndexMaps {
  internal static System.Collections.Generic.Dictionary<string,int> IndexMapC ;
  }
  sealed class ExceptionHolder {
  internal static System.Exception Exception ;
  }
  sealed class StringEqualityComparer {
  internal static bool AreEqual( string left ,string right ) {
  return left == right ;
  }
  }
  sealed class DateTimeComparer {
  internal static bool IsGreaterThan( System.DateTime left ,System.DateTime right ) {
  return left > right ;
  }
  }
  sealed class StringComparer {
  internal static bool NotEqual( string left ,string right ) {
  return left != right ;
  }
  }
  sealed class StringConcat2 {
  internal static string Concat( string a ,string b ) {
  return string.Concat(a ,b );
  }
  }
  sealed class StringConcat4 {
  internal static string Concat( string a ,string b ,string c ,string d ) {
  return string.Concat(a ,b ,c ,d );
  }
  }
  sealed class StringConcatenator {
  internal static string Concatenate( string a ,string b ,string c ) {
  return string.Concat(a ,b ,c );
  }
  }
}

using System;
using System.Linq;
using System.IO;
using System.Data;
using System.IO.Compression;
namespace Packets {
  sealed class MethodInfoNotEqualityHelper {
  internal static bool NotEquals( System.Reflection.MethodInfo left ,System.Reflection.MethodInfo right ) {
  // Uses the reflection operator overloads, which accept null on either side without throwing. Two
  // nulls compare equal.
  return left != right ;
  }
  }
  sealed class DateTimeTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( System.DateTime).TypeHandle ;
  }
  }
  sealed class WshShortcutTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( global::IWshRuntimeLibrary.IWshShortcut).TypeHandle ;
  }
  }
  sealed class ObjectTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( object ).TypeHandle ;
  }
  }
  sealed class ImporterCaster {
  internal static Jayrock.Json.Conversion.IImporter CastTo( object value ) {
  // Throws InvalidCastException when the value does not implement IImporter. Null passes through
  // as null.
  return(Jayrock.Json.Conversion.IImporter )value;
  }
  }
  sealed class DataSetTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( System.Data.DataSet).TypeHandle ;
  }
  }
  sealed class FriendLookupReplyTryCaster {
  internal static FriendLookupReply TryCastTo( object value ) {
  // Returns null both for null input and for a value of another type, so callers cannot tell the
  // two apart.
  return value as FriendLookupReply ;
  }
  }
  sealed class IntUnboxer {
  internal static int Unbox( object value ) {
  // Unboxing needs the exact boxed type, so a boxed long or short throws InvalidCastException
  // here. A boxed enum whose underlying type is int is accepted, and null throws
  // NullReferenceException.
  return(int )value;
  }
  }
  sealed class PacketTryCaster {
  internal static Packet TryCastTo( object value ) {
  return value as Packet ;
  }
  }
  sealed class JsonTokenClassArrayFactory {
  internal static Jayrock.Json.JsonTokenClass[] CreateArray( int length ) {
  // A negative length throws OverflowException. Zero gives an empty array, and elements start as
  // null.
  return new Jayrock.Json.JsonTokenClass [ length ];
  }
  }
  sealed class ClusterJoinReplyTryCaster {
  internal static ClusterJoinReply TryCastTo( object value ) {
  return value as ClusterJoinReply ;
  }
  }
  sealed class GroupInfoResponseTryCaster {
  internal static GroupInfoResponse TryCastTo( object value ) {
  return value as GroupInfoResponse ;
  }
  }
  sealed class DoubleTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( double).TypeHandle ;
  }
  }
  sealed class UShortTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( ushort ).TypeHandle ;
  }
  }
  sealed class LoginStatusChangedHandlerCaster {
  internal static System.EventHandler<global::ValdaRio.Framework.SDK.LoginStatusChangedQQEventArgs >CastTo( object value ) {
  // A delegate cast needs the exact delegate type. A handler of another delegate type with the
  // same signature still throws InvalidCastException, and null passes through as null.
  return(System.EventHandler <global::ValdaRio.Framework.SDK.LoginStatusChangedQQEventArgs > )value;
  }
  }
  sealed class FieldInfoNotEqualityHelper {
  internal static bool NotEquals( System.Reflection.FieldInfo left ,System.Reflection.FieldInfo right ) {
  return left != right ;
  }
  }
  sealed class DbCommandBoolActionCaster {
  internal static System.Action<System.Data.IDbCommand,bool >CastTo( object value ) {
  return(System.Action <System.Data.IDbCommand , bool > )value;
  }
  }
  sealed class ShortUnboxer {
  internal static short Unbox( object value ) {
  return(short )value;
  }
  }
  sealed class ConvertTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  // Convert is a static class, so this handle serves only for type identity or member lookup,
  // never for instances.
  return typeof( System.Convert).TypeHandle ;
  }
  }
  sealed class GenericListTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  // This is the open generic type. Its handle matches no List<T> instance, and it must be closed
  // with MakeGenericType before use.
  return typeof( System.Collections.Generic.List <>).TypeHandle ;
  }
  }
  sealed class ModelETryCaster {
  internal static ModelE TryCastTo( object value ) {
  return value as ModelE ;
  }
  }
  sealed class NullableCharResetter {
  internal static void ResetValue(  ref char ?value) {
   // Assigns null rather than '\0', so HasValue becomes false afterwards.
   value = default ;
  }
  }
  sealed class TimeSpanTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( System.TimeSpan).TypeHandle ;
  }
  }
  sealed class ConstructorInfoTryCaster {
  internal static System.Reflection.ConstructorInfo TryCastTo( object value ) {
  return value as System.Reflection.ConstructorInfo ;
  }
  }
  sealed class FriendStatusPacketTryCaster {
  internal static FriendStatusPacket TryCastTo( object value ) {
  return value as FriendStatusPacket ;
  }
  }
  sealed class EnvelopeTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( Envelope ).TypeHandle ;
  }
  }
  sealed class NullableGuidTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  // The Nullable<Guid> handle is distinct from Guid's. Boxing a nullable yields a boxed Guid or
  // null, so GetType() on a value never returns this type.
  return typeof( System.Nullable <System.Guid >).TypeHandle ;
  }
  }
  sealed class DateTimeLessThanHelper {
  internal static bool LessThan( System.DateTime left ,System.DateTime right ) {
  // DateTime comparison uses ticks only and ignores Kind. A local time and a UTC time are compared
  // as raw clock values.
  return left < right ;
  }
  }
  sealed class JsonTokenArrayLengthProvider {
  /// <summary>
  /// Length is never negative, so the cast to nuint cannot wrap. An empty array gives 0, and a null
  /// array throws NullReferenceException.
  /// </summary>
  internal static nuint GetLength( Jayrock.Json.JsonToken[] array ) {
  return(nuint )array.Length ;
  }
  }
  sealed class TypeArrayLengthProvider {
  internal static nuint GetLength( System.Type[] array ) {
  return(nuint )array.Length ;
  }
  }
  sealed class DictionaryCaster {
  internal static System.Collections.IDictionary CastTo( object value ) {
  return(System.Collections.IDictionary )value;
  }
  }
  sealed class ReceiveTempImHandlerCaster {
  internal static System.EventHandler<global::ValdaRio.Framework.SDK.ReceiveTempIMQQEventArgs >CastTo( object value ) {
  return(System.EventHandler <global::ValdaRio.Framework.SDK.ReceiveTempIMQQEventArgs > )value;
  }
  }
  sealed class DataRowViewTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( System.Data.DataRowView).TypeHandle ;
  }
  }
  sealed class LongUnboxer {
  internal static long Unbox( object value ) {
  // Accepts only a boxed long or an enum based on long. A boxed int throws InvalidCastException
  // even though the value would fit.
  return(long )value;
  }
  }
  sealed class ExceptionInfoTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( global::ValdaRio.Framework.Utils.例外信息 ).TypeHandle ;
  }
  }
  sealed class IncomingMessagePacketTryCaster {
  internal static IncomingMessagePacket TryCastTo( object value ) {
  return value as IncomingMessagePacket ;
  }
  }
  sealed class ClusterHandlerCaster {
  internal static System.EventHandler<global::ValdaRio.Framework.SDK.ClusterEventArgs >CastTo( object value ) {
  return(System.EventHandler <global::ValdaRio.Framework.SDK.ClusterEventArgs > )value;
  }
  }
  sealed class JsonIgnoreAttributeTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( Jayrock.Json.Conversion.JsonIgnoreAttribute).TypeHandle ;
  }
  }
  sealed class IListTryCaster {
  internal static System.Collections.IList TryCastTo( object value ) {
  return value as System.Collections.IList ;
  }
  }
  sealed class StringObjectDictionaryTryCaster {
  internal static System.Collections.Generic.Dictionary<string,object >TryCastTo( object value ) {
  return value as System.Collections.Generic.Dictionary <string , object > ;
  }
  }
  sealed class DbParameterTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( System.Data.IDbDataParameter).TypeHandle ;
  }
  }
  sealed class JsonNumberTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( Jayrock.Json.JsonNumber).TypeHandle ;
  }
  }
  sealed class LicenceHandlerCaster {
  internal static System.EventHandler<global::ValdaRio.Framework.SDK.LicenceQQEventArgs >CastTo( object value ) {
  return(System.EventHandler <global::ValdaRio.Framework.SDK.LicenceQQEventArgs > )value;
  }
  }
  sealed class NullableByteTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( System.Nullable <byte >).TypeHandle ;
  }
  }
  sealed class ImporterTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( Jayrock.Json.Conversion.IImporter).TypeHandle ;
  }
  }
  sealed class DataReaderObjectFuncCaster {
  internal static System.Func<System.Data.IDataReader,object >CastTo( object value ) {
  return(System.Func <System.Data.IDataReader , object > )value;
  }
  }
  sealed class DecimalAddHelper {
  internal static decimal Add( decimal left ,decimal right ) {
  // Decimal addition is always overflow-checked, so a sum beyond decimal's range throws
  // OverflowException regardless of checked context.
  return left + right ;
  }
  }
  sealed class PropertyInfoEqualityHelper {
  internal static bool IsEqual( System.Reflection.PropertyInfo left ,System.Reflection.PropertyInfo right ) {
  return left == right ;
  }
  }
  sealed class XmlElementArrayTryCaster {
  internal static System.Xml.Serialization.XmlElementAttribute[] TryCastTo( object value ) {
  // An XmlElementAttribute[] matches here, and so does an array of a derived attribute type
  // through array covariance. Anything else returns null.
  return value as System.Xml.Serialization.XmlElementAttribute[] ;
  }
  }
  sealed class WindowsFormsEditorServiceCaster {
  internal static System.Windows.Forms.Design.IWindowsFormsEditorService CastTo( object value ) {
  // Throws InvalidCastException unless the service object implements the interface. A null service
  // stays null.
  return(System.Windows.Forms.Design.IWindowsFormsEditorService )value;
  }
  }
  sealed class SilencedHandlerCaster {
  internal static System.EventHandler<global::ValdaRio.Framework.SDK.SilencedQQEventArgs >CastTo( object value ) {
  return(System.EventHandler <global::ValdaRio.Framework.SDK.SilencedQQEventArgs > )value;
  }
  }
  sealed class LongArrayLengthProvider {
  internal static nuint GetLength( long [ ]array ) {
  return(nuint )array.Length ;
  }
  }
  sealed class FieldInfoEqualityHelper {
  internal static bool IsEqual( System.Reflection.FieldInfo left ,System.Reflection.FieldInfo right ) {
  return left == right ;
  }
  }
  sealed class TypeTryCaster {
  internal static System.Type TryCastTo( object value ) {
  return value as System.Type ;
  }
  }
  sealed class IconCaster {
  internal static System.Drawing.Icon CastTo( object value ) {
  return(System.Drawing.Icon )value;
  }
  }
  sealed class NoSqlAttributeTryCaster {
  internal static global::Dapper.NoSQLAttribute TryCastTo( object value ) {
  return value as global::Dapper.NoSQLAttribute ;
  }
  }
  sealed class DecimalTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( decimal ).TypeHandle ;
  }
  }
  sealed class IntArrayFactory {
  internal static int[ ] CreateArray( int length ) {
  // Elements start at 0, and a negative length throws OverflowException.
  return new int [ length ];
  }
  }
  sealed class PropertyInfoTryCaster {
  internal static System.Reflection.PropertyInfo TryCastTo( object value ) {
  return value as System.Reflection.PropertyInfo ;
  }
  }
  sealed class AddMeFriendHandlerCaster {
  internal static System.EventHandler<global::ValdaRio.Framework.SDK.AddMeFriendQQEventArgs >CastTo( object value ) {
  return(System.EventHandler <global::ValdaRio.Framework.SDK.AddMeFriendQQEventArgs > )value;
  }
  }
  sealed class ActionBoolTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  // This closed delegate type differs from Action<IDbCommand, object>, so the two handles never
  // match.
  return typeof( System.Action <System.Data.IDbCommand , bool >).TypeHandle ;
  }
  }
  sealed class MainFormTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( MainForm).TypeHandle ;
  }
  }
  sealed class QQPayHandlerCaster {
  internal static System.EventHandler<global::ValdaRio.Framework.SDK.QQPayEventArgs >CastTo( object value ) {
  return(System.EventHandler <global::ValdaRio.Framework.SDK.QQPayEventArgs > )value;
  }
  }
  sealed class CardChangedHandlerCaster {
  internal static System.EventHandler<global::ValdaRio.Framework.SDK.CardChangedQQEventArgs >CastTo( object value ) {
  return(System.EventHandler <global::ValdaRio.Framework.SDK.CardChangedQQEventArgs > )value;
  }
  }
  sealed class SignHandlerCaster {
  internal static System.EventHandler<global::ValdaRio.Framework.SDK.SignQQEventArgs >CastTo( object value ) {
  return(System.EventHandler <global::ValdaRio.Framework.SDK.SignQQEventArgs > )value;
  }
  }
  sealed class NullableDbTypeResetter {
  internal static void ResetValue(  ref System.Data.DbType ?value) {
   // Assigns null, not DbType.AnsiString (the enum's zero value), so HasValue becomes false
   // afterwards.
   value = default ;
  }
  }
  sealed class FriendDetailResponseTryCaster {
  internal static FriendDetailResponse TryCastTo( object value ) {
  return value as FriendDetailResponse ;
  }
  }
  sealed class ExporterTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( Jayrock.Json.Conversion.IExporter).TypeHandle ;
  }
  }
  sealed class DbStringEnumerableTryCaster {
  internal static System.Collections.Generic.IEnumerable<global::Dapper.DbString >TryCastTo( object value ) {
  // Returns null for non-matching input. Generic interface covariance lets a sequence of a type
  // derived from DbString also match.
  return value as System.Collections.Generic.IEnumerable <global::Dapper.DbString > ;
  }
  }
  sealed class ShortTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( short ).TypeHandle ;
  }
  }
  sealed class CharArrayFactory {
  internal static char[ ] CreateArray( int length ) {
  // Elements start as '\0', and a negative length throws OverflowException.
  return new char [ length ];
  }
  }
  sealed class JsonTokenArrayFactory {
  internal static Jayrock.Json.JsonToken[ ] CreateArray( int length ) {
  return new Jayrock.Json.JsonToken [ length ];
  }
  }
  sealed class MemberInfoArrayLengthProvider {
  internal static nuint GetLength( System.Reflection.MemberInfo[ ] array ) {
  return(nuint )array.Length ;
  }
  }
  sealed class KeepAliveReplyTryCaster {
  internal static KeepAliveReply TryCastTo( object value ) {
  return value as KeepAliveReply ;
  }
  }
  sealed class OpCodesTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( System.Reflection.Emit.OpCodes).TypeHandle ;
  }
  }
  sealed class MethodBaseTryCaster {
  internal static System.Reflection.MethodBase TryCastTo( object value ) {
  return value as System.Reflection.MethodBase ;
  }
  }
  sealed class XmlElementArrayLengthProvider {
  internal static nuint GetLength( System.Xml.Serialization.XmlElementAttribute[ ]array ) {
  return(nuint )array.Length ;
  }
  }
  sealed class TradeTryCaster {
  internal static global::Dapper.Trade TryCastTo( object value ) {
  return value as global::Dapper.Trade ;
  }
  }
  sealed class EnumTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  // System.Enum is abstract. A concrete enum's handle never equals this one, even though enums
  // derive from it.
  return typeof( System.Enum).TypeHandle ;
  }
  }
  sealed class LoginRequest2TryCaster {
  internal static LoginRequest2 TryCastTo( object value ) {
  return value as LoginRequest2 ;
  }
  }
  sealed class DateTimeEqualityHelper {
  internal static bool IsEqual( System.DateTime left ,System.DateTime right ) {
  // Equal ticks compare equal even when one value is Local and the other Utc.
  return left == right ;
  }
  }
  sealed class ExporterCaster {
  internal static Jayrock.Json.Conversion.IExporter CastTo( object value ) {
  return(Jayrock.Json.Conversion.IExporter )value;
  }
  }
  sealed class KeyValuePairEnumerableTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  // This is an interface handle. A concrete Dictionary<string, object> implements the interface
  // but never has this handle.
  return typeof( System.Collections.Generic.IEnumerable <System.Collections.Generic.KeyValuePair <string , object >>).TypeHandle ;
  }
  }
  sealed class NullableShortTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( System.Nullable <short >).TypeHandle ;
  }
  }
  sealed class OpCodeUnboxer {
  internal static System.Reflection.Emit.OpCode Unbox( object value ) {
  // OpCode is a struct, so null throws NullReferenceException and any other boxed type throws
  // InvalidCastException.
  return(System.Reflection.Emit.OpCode )value;
  }
  }
  sealed class KeyAttributeTryCaster {
  internal static global::Dapper.KeyAttribute TryCastTo( object value ) {
  return value as global::Dapper.KeyAttribute ;
  }
  }
  sealed class LoginFormTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( LoginForm).TypeHandle ;
  }
  }
  sealed class MethodInfoCaster {
  internal static System.Reflection.MethodInfo CastTo( object value ) {
  return(System.Reflection.MethodInfo )value;
  }
  }
  sealed class DictionaryEntryUnboxer {
  internal static System.Collections.DictionaryEntry Unbox( object value ) {
  // Accepts only a boxed DictionaryEntry, such as one from IDictionary enumeration. A KeyValuePair
  // throws InvalidCastException.
  return(System.Collections.DictionaryEntry )value;
  }
  }
  sealed class ActionDbCommandObjectTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( System.Action <System.Data.IDbCommand , object >).TypeHandle ;
  }
  }
  sealed class StringTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( string ).TypeHandle ;
  }
  }
  sealed class PlainEventHandlerCaster {
  internal static System.EventHandler CastTo( object value ) {
  return(System.EventHandler )value;
  }
  }
  sealed class FriendRequestReplyPacketTryCaster {
  internal static FriendRequestReplyPacket TryCastTo( object value ) {
  return value as FriendRequestReplyPacket ;
  }
  }
  sealed class IConvertibleCaster {
  internal static System.IConvertible CastTo( object value ) {
  return(System.IConvertible )value;
  }
  }
  sealed class DataViewTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( System.Data.DataView).TypeHandle ;
  }
  }
  sealed class ClusterMembersResponseTryCaster {
  internal static ClusterMembersResponse TryCastTo( object value ) {
  return value as ClusterMembersResponse ;
  }
  }
  sealed class NameValueCollectionCaster {
  internal static System.Collections.Specialized.NameValueCollection CastTo( object value ) {
  return(System.Collections.Specialized.NameValueCollection )value;
  }
  }
  sealed class ExceptionHandlerCaster {
  internal static ExceptionHandler CastTo( object value ) {
  return(ExceptionHandler )value;
  }
  }
  sealed class TypeNotEqualityHelper {
  internal static bool NotEquals( System.Type left ,System.Type right ) {
  // Runtime Type instances are unique per type, so this matches reference inequality for runtime
  // types. Two nulls compare equal.
  return left != right ;
  }
  }
  sealed class IntPtrNotEqualityHelper {
  /// <summary>
  /// Compares pointer values. IntPtr.Zero on the left against 0 on the right yields false.
  /// </summary>
  internal static bool NotEquals( System.IntPtr left ,nint right ) {
  return left != right ;
  }
  }
  sealed class SignatureChangedHandlerCaster {
  internal static System.EventHandler<global::ValdaRio.Framework.SDK.SignatureChangedQQEventArgs >CastTo( object value ) {
  return(System.EventHandler <global::ValdaRio.Framework.SDK.SignatureChangedQQEventArgs > )value;
  }
  }
  sealed class AddMeSubjectHandlerCaster {
  internal static System.EventHandler<global::ValdaRio.Framework.SDK.AddMeSubjectQQEventArgs >CastTo( object value ) {
  return(System.EventHandler <global::ValdaRio.Framework.SDK.AddMeSubjectQQEventArgs > )value;
  }
  }
  sealed class DataColumnCaster {
  internal static System.Data.DataColumn CastTo( object value ) {
  return(System.Data.DataColumn )value;
  }
  }
  sealed class FieldInfoArrayLengthProvider {
  internal static nuint GetLength( System.Reflection.FieldInfo[ ]array ) {
  return(nuint )array.Length ;
  }
  }
  sealed class TokenResponseTryCaster {
  internal static TokenResponse TryCastTo( object value ) {
  return value as TokenResponse ;
  }
  }
  sealed class CharTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( char).TypeHandle ;
  }
  }
  sealed class StringWriterTryCaster {
  internal static System.IO.StringWriter TryCastTo( object value ) {
  return value as System.IO.StringWriter ;
  }
  }
  sealed class IListCaster {
  internal static System.Collections.IList CastTo( object value ) {
  return(System.Collections.IList )value;
  }
  }
  sealed class TypeTypeHandleProvider {
  internal static System.RuntimeTypeHandle GetTypeHandle(){
  return typeof( System.Type).TypeHandle ;
  }
  }
  sealed class DbParameterCaster {
  internal static System.Data.IDbDataParameter CastTo( object value ) {
  return(System.Data.IDbDataParameter )value;
  }
  }
  sealed class XmlArrayAttributeArrayTryCaster {
  internal static System.Xml.Serialization.XmlArrayAttribute[] TryCastTo( object value ) {
  return value as System.Xml.Serialization.XmlArrayAttribute[] ;
  }
  }
  sealed class StatusReplyPacketTryCaster {
  internal static StatusReplyPacket TryCastTo( object value ) {
  return value as StatusReplyPacket ;
  }
  }
  sealed class DynamicParametersTryCaster {
  internal static global::Dapper.DynamicParameters TryCastTo( object value ) {
  return value as global::Dapper.DynamicParameters ;
  }
  }
  sealed class FriendListReplyTryCaster {
  internal static FriendListReply TryCastTo( object value ) {
  return value as FriendListReply ;
  }
  }
  sealed class AttributeMapHolder {
  /// <summary>
  /// When created with the default comparer, keys are case-sensitive. Add with a duplicate key
  /// throws ArgumentException, while the indexer overwrites.
  /// </summary>
  internal static System.Collections.Generic.Dictionary<string,global::Aop.Api.Parser.AopAttribute >AttributeMap;
 }
  sealed class AccountActionHolder {
  /// <summary>
  /// Invoking this while it is still null throws NullReferenceException, so check it first or use a
  /// null-conditional call.
  /// </summary>
  internal static System.Action<global::Dapper.Account>AccountAction;
 }
  /// <summary>
  /// Stored in a byte, so casting any value from 0 to 255 succeeds, but only 0 to 5 have names.
  /// default(Level) is Zero.
  /// </summary>
  internal enum Level:byte {
    Zero = 0,
    One = 1,
    Two = 2,
    Three = 3,
    Four = 4,
    Five = 5,
  }
  sealed class ItemMatcherHolder {
  /// <summary>
  /// Shared across threads like the other holders. Assigning it replaces any earlier matcher rather
  /// than combining with it.
  /// </summary>
  internal static global::System.Predicate<TempSession>ItemMatcher;
 }
}

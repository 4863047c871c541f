namespace Packets {
  // Small helpers of the same generated family as those in a.cs.
  sealed class UIntArrayFactory {
  internal static uint[] CreateArray( int length ) {
  return new uint[length ];
  }
  }
  sealed class StringEqualityComparer {
  internal static bool AreEqual( string left ,string right ) {
  return left == right ;
  }
  }
}

namespace Packets
{
    // Types that only the casters in CastHelpers.cs name; nothing else in the program uses them.
    sealed class ModelE { }

    sealed class Envelope { }
}

namespace Packets
{
    // Types that only a.cs's casters name; nothing else in the program uses them.
    sealed class ModelE { }

    sealed class Envelope { }
}

// Stand-in for the Windows Script Host object model (COM), which exists only on Windows: the
// interfaces the program names.
namespace IWshRuntimeLibrary
{
    public interface IWshShortcut { }
}

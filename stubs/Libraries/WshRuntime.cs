// Stand-in for the Windows Script Host object model (COM), which exists only on Windows: the
// interfaces the program names, with the members it calls. Nothing implements them here.
namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        /// <summary>
        /// A shortcut object for the .lnk path, saved by IWshShortcut.Save.
        /// </summary>
        object CreateShortcut(string pathLink);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        void Save();
    }
}

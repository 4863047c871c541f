namespace Packets
{
    /// <summary>
    /// The program's hidden string table. Its strings are not recovered: every lookup answers
    /// an empty string, whatever the id.
    /// </summary>
    static class StringResolver
    {
        internal static string GetString(int id)
        {
            return string.Empty;
        }

        internal static string Resolve(int id)
        {
            return GetString(id);
        }

        internal static string c9773199f5adbbc25abc330175df0d70d(int id)
        {
            return GetString(id);
        }
    }
}

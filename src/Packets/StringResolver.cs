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
    }
}

namespace ValdaRio.Framework.Utils
{
    /// <summary>
    /// How ListViewSort compares the texts of a column.
    /// </summary>
    public enum SortType
    {
        String,
        Value,
        DateTime
    }
}

namespace ValdaRio.Framework.Entities
{
    /// <summary>
    /// A QQ group.
    /// </summary>
    public class Cluster
    {
    }
}

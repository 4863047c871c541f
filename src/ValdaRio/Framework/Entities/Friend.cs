namespace ValdaRio.Framework.Entities
{
    public class Friend
    {
    }
}

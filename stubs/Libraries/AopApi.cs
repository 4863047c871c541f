// Stand-in for the Alipay SDK (Aop.Api), which no package registry serves: the types the program
// names.
namespace Aop.Api.Parser
{
    /// <summary>
    /// Names the JSON field a response property is read from.
    /// </summary>
    public sealed class AopAttribute { }
}

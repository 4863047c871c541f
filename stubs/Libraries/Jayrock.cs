// Stand-in for the Jayrock JSON library, which no package registry serves: the types that the
// program's helper classes name, with nothing in them.
namespace Jayrock.Json
{
    public sealed class JsonTokenClass { }

    public struct JsonToken { }

    public struct JsonNumber { }
}

namespace Jayrock.Json.Conversion
{
    public interface IImporter { }

    public interface IExporter { }

    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    public sealed class JsonIgnoreAttribute : System.Attribute { }
}

/*
 * Wraps JavaScriptSerializer. Deserialize yields default(T) for null, empty or whitespace text
 * instead of parsing it. Clone copies an object by serializing it and reading it back.
 */
namespace ValdaRio.Framework.Utils
{
    public class JSON
    {
        public static T Deserialize<T>(string str)
        {
            if (!string.IsNullOrWhiteSpace(str))
            {
                var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                return serializer.Deserialize<T>(str);
            }

            return default(T);
        }

        public static string Serialize(object obj)
        {
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            return serializer.Serialize(obj);
        }

        /// <summary>  
        /// 深度克隆  
        /// </summary>  
        /// <typeparam name="T"></typeparam>  
        /// <param name="t"></param>  
        /// <returns></returns>  
        public static T Clone<T>(T t)
        {
            // Only what the serializer writes and can read back survives, and the result is built
            // from new objects.
            return Deserialize<T>(Serialize(t));
        }
    }
}

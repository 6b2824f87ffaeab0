// Stand-in for Bright, the config tables' runtime: the bean base, the load error and the collection
// printer that the generated classes in src/cfg call.
using System.Collections.Generic;

namespace Bright.Config
{
    public abstract class BeanBase : Bright.Serialization.ITypeId
    {
        public abstract int GetTypeId();
    }
}

namespace Bright.Serialization
{
    /// <summary>A row's field is missing or of the wrong JSON type.</summary>
    public class SerializationException : System.Exception
    {
    }
}

namespace Bright.Common
{
    public static class StringUtil
    {
        public static string CollectionToString<T>(IEnumerable<T> collection) => "{" + string.Join(",", collection) + "}";
    }
}

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Util.CustomClasses
{
    public static class Converter
    {
        /// <summary>
        /// Copy of a [Serializable] object made by serializing and reading it back, so the copy
        /// shares no object with the source.
        /// </summary>
        public static object Clone(object obj)
        {
            if (obj == null) return null;
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, obj);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }

        public static T deepClone<T>(T obj) => (T)Clone(obj);
    }
}

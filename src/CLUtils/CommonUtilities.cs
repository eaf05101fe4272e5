/*
 * Opens the file at a path and deserializes its XML into the requested type, then closes it.
 */
using System.IO;
using System.Xml.Serialization;

namespace CLUtils
{
    public static class CommonUtilities
    {
        public static T XmlDeserialize<T>(string path)
        {
            using (var file = File.OpenRead(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(file);
        }
    }
}

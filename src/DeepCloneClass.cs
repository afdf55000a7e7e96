/*
 * Copies a whole object graph by writing it with BinaryFormatter to a memory stream and reading it
 * back, so every type in the graph must be serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Event_File_Reader_7_2
{
    public static class DeepCloneClass
    {
        public static T DeepClone<T>(T obj)
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                ms.Position = 0;

                return (T)formatter.Deserialize(ms);
            }
        }
    }
}

/*
 * Round-trips an object graph through a file with BinaryFormatter. Serialize creates or overwrites
 * the file, and Desirialize opens an existing one and returns the object for the caller to cast.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Velvotec.Libraries.Runtimes.Serialization
{
    /// <summary>
    /// Writes objects to files and reads them back with the BinaryFormatter.
    /// </summary>
    public static class BinarySerializeUtility
    {
        public static void Serialize(object anObject, string aFilePath)
        {
            // FileMode.Create truncates an existing file first, so if serializing throws, the file
            // can be left empty or partly written.
            using (FileStream stream = new FileStream(aFilePath, FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(stream, anObject);
            }
        }

        public static object Desirialize(FileInfo aFileInfo)
        {
            // FileMode.Open throws FileNotFoundException when the file is missing.
            using (FileStream stream = new FileStream(aFileInfo.FullName, FileMode.Open, FileAccess.Read))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}

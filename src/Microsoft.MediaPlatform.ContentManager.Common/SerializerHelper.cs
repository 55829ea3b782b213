namespace Microsoft.MediaPlatform.ContentManager.Common
{
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Reads the XML messages exchanged with the Content Manager (such as the ContentMessage of a job).
    /// </summary>
    public static class SerializerHelper
    {
        /// <summary>
        /// Deserializes an object of type <typeparamref name="T"/> from an XML file.
        /// </summary>
        /// <typeparam name="T">The type of the object the file holds.</typeparam>
        /// <param name="path">The path of the XML file.</param>
        /// <returns>The object read from the file.</returns>
        public static T Deserialize<T>(string path)
        {
            // The file's root element must match what XmlSerializer expects for T, or Deserialize
            // throws InvalidOperationException.
            var serializer = new XmlSerializer(typeof(T));

            // The using block closes the file even when deserialization throws.
            using (var stream = File.OpenRead(path))
            {
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}

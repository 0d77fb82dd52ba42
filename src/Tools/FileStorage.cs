/*
 * Saves objects to XML files and loads them back with XmlSerializer, passing through XmlDocument
 * in both directions. Both methods swallow every exception. A failed save leaves no trace, and a
 * failed load returns default(T), so a default result may mean a missing or unreadable file.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace App.Tools
{
    public class FileStorage
    {
        public void SerializeObject<T>(T serializableObject, string fileName)
        {
            // A null object writes nothing and leaves any existing file untouched.
            if (serializableObject == null) { return; }

            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // Serializes by the runtime type rather than T, so members of a derived object are
                // written too.
                XmlSerializer serializer = new XmlSerializer(serializableObject.GetType());
                using (MemoryStream stream = new MemoryStream())
                {
                    serializer.Serialize(stream, serializableObject);
                    // Rewinds the stream so XmlDocument.Load reads the serialized bytes from the
                    // start instead of from the end.
                    stream.Position = 0;
                    xmlDocument.Load(stream);
                    xmlDocument.Save(fileName);
                    stream.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        public T DeSerializeObject<T>(string fileName)
        {
            // An empty or null file name returns default without touching the disk.
            if (string.IsNullOrEmpty(fileName)) { return default(T); }

            T objectOut = default(T);

            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // With the resolver set to null, external DTDs and entities are not fetched while
                // the file loads.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(fileName);
                string xmlString = xmlDocument.OuterXml;

                using (StringReader read = new StringReader(xmlString))
                {
                    Type outType = typeof(T);

                    // Reads as the static type T, whereas the save used the runtime type, so a
                    // file written from a derived object may not deserialize here and default is
                    // returned.
                    XmlSerializer serializer = new XmlSerializer(outType);
                    using (XmlReader reader = new XmlTextReader(read) { XmlResolver = null })
                    {
                        objectOut = (T)serializer.Deserialize(reader);
                        reader.Close();
                    }

                    read.Close();
                }
            }
            catch (Exception)
            {
            }
            return objectOut;
        }
    }
}

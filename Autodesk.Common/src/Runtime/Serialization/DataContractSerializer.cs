using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Autodesk.Common.Runtime.Serialization
{
    /// <summary>
    /// This class provides APIs for serializing objects attributed with
    /// a <see cref="System.Runtime.Serialization.DataContractAttribute"/>.
    /// </summary>
    public static class DataContractSerializer
    {
        /// <summary>
        /// Reader settings that leave the backing TextReader open when the XmlReader is closed,
        /// so that its lifetime stays with the code that created it.
        /// </summary>
        private static readonly XmlReaderSettings s_closeInputXmlReader = new XmlReaderSettings
                                                          {
                                                              CloseInput = false,
                                                          };

        /// <summary>
        /// This method converts this <paramref name="value"/> to an XmlString
        /// </summary>
        /// <param name="value">The instance of current object.</param>
        /// <param name="type">The instance Type of current object.</param>
        /// <returns>
        /// string of xml
        /// </returns>
        public static string SerializeAsXmlString(object value, Type type)
        {
            // A null type or a type that is not serializable throws here, before any output is
            // written.
            System.Runtime.Serialization.DataContractSerializer serializer = new System.Runtime.Serialization.DataContractSerializer(type);
            var builder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(builder))
            {
                // A null value is passed on to the serializer, because this overload takes an
                // explicit type.
                serializer.WriteObject(writer, value);
                writer.Flush();
                // The writer is flushed first so the builder holds the complete document before it
                // is read.
                return builder.ToString();
            }
        }

        /// <summary>
        /// This method converts this <paramref name="value"/> to an XmlString
        /// </summary>
        /// <param name="value">The instance of current object.</param>
        /// <returns>string of xml</returns>
        public static string SerializeAsXmlString(object value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // Uses the runtime type, so a derived instance is written as its own contract, not as
            // the declared base.
            Type type = value.GetType();
            return SerializeAsXmlString(value, type);
        }

        /// <summary>
        /// Serializes an object from a xml string using the data contract serializer.
        /// </summary>
        /// <typeparam name="T">The type to extract from the xml string.</typeparam>
        /// <param name="data">The xml data needed to serialize from.</param>
        /// <returns>The object of type T.</returns>
        public static T DeserializeFromXmlString<T>(string data)
        {
            // Whitespace-only input is rejected as well, reported as ArgumentNullException.
            if (string.IsNullOrWhiteSpace(data))
                throw new ArgumentNullException(nameof(data));

            System.Runtime.Serialization.DataContractSerializer serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
            using (StringReader stringReader = new StringReader(data))
            {
                // CloseInput is false, so stringReader is closed by its own using block.
                using (XmlReader xmlReader = XmlReader.Create(stringReader, s_closeInputXmlReader))
                {
                    // Fails if the root element does not match the data contract of T.
                    return (T)serializer.ReadObject(xmlReader);
                }
            }
        }
    }
}

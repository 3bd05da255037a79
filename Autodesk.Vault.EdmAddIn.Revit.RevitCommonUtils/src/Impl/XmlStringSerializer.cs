using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    /// <summary>
    /// Provides methods which serialiaze and deserialize objects to/from strings
    /// </summary>
    [ActiveClass(typeof(IXmlStringSerializer))]
    public class XmlStringSerializer : IXmlStringSerializer
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        public XmlStringSerializer()
        {
            //  nothing to do.
        }
        #endregion

        #region IXmlStringSerializer interface methods

        /// <summary>
        /// Serializes an object to a string
        /// 
        /// </summary>
        /// <param name="param">The object to be serialized to a string</param>
        /// <returns>The XML string representation of the object</returns>
        public string Serialize(object param)
        {
            if (param == null)
            {
                // Null gives an empty string, which Deserialize turns back into default(T).
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            // The serializer is built from the runtime type, so a derived instance keeps its own
            // members.
            XmlSerializer serializer = new XmlSerializer(param.GetType());
            using (StringWriter writer = new StringWriter(builder))
            {
                serializer.Serialize(writer, param);
                writer.Flush();
            }

            return builder.ToString();
        }


        /// <summary>
        /// Deserializes a string to an instance of the specified type
        /// </summary>
        /// <typeparam name="T">The type of object to create</typeparam>
        /// <param name="xmlString">The xml representation of the object to deserialize</param>
        /// <returns>The deserialized object</returns>
        public T Deserialize<T>(string xmlString)
        {
            // Null or empty input gives default(T), which is null for reference types.
            if (String.IsNullOrEmpty(xmlString)) return default(T);
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // Input that is not well-formed XML, or that does not match T, throws; only null or
            // empty input gives default(T).
            object ret = serializer.Deserialize(XmlReader.Create(new StringReader(xmlString)));
            if (ret == null) return default(T);
            return (T)ret;
        }

        #endregion

        public string SerializeComplex(object param)
        {
            if (param == null)
            {
                return string.Empty;
            }

            // DataContractSerializer, unlike Serialize, handles types marked for data contracts;
            // the output is indented.
            var serializer = new DataContractSerializer(param.GetType());
            string ret;
            using (var writer = new StringWriter())
            {
                using (var stm = new XmlTextWriter(writer))
                {
                    stm.Formatting = Formatting.Indented;
                    serializer.WriteObject(stm, param);
                    stm.Flush();
                    // The text is read while the XmlTextWriter is still open, after Flush, so the
                    // buffered output is already in it.
                    ret = writer.ToString();
                }
            }

            return ret;
        }

        public T DeserializeComplex<T>(string xmlString)
        {
            T instance;

            // Unlike Deserialize, there is no empty-string check here, so empty input makes the
            // reader throw.
            using (var strReader = new StringReader(xmlString))
            {
                using (var reader = XmlReader.Create(strReader))
                {
                    using (var tempReader = XmlDictionaryReader.CreateDictionaryReader(reader))
                    {
                        var serializer = new DataContractSerializer(typeof(T));
                        // The second argument makes ReadObject check that the root element matches
                        // the contract of T.
                        instance = (T)serializer.ReadObject(tempReader, true);
                    }
                }
            }

            return instance;
        }

    }
}

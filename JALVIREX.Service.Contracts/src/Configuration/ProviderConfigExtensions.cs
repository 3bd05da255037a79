/*
 * Deep-copies a provider configuration by writing it with a DataContractSerializer into a memory
 * stream and reading it back, so the copy shares no nested objects with the source.
 */
using System.IO;
using System.Runtime.Serialization;

namespace JALVIREX.Service.Contracts.Configuration
{
    public static class ProviderConfigExtensions
    {
        /// <summary>A deep copy of the configuration (through its data contract).</summary>
        public static ProviderConfig Clone(this ProviderConfig source)
        {
            var serializer = new DataContractSerializer(typeof(ProviderConfig));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, source);
                // Rewind first; writing left the position at the end, where reading would find
                // nothing.
                stream.Position = 0;
                return (ProviderConfig)serializer.ReadObject(stream);
            }
        }
    }
}

/*
 * Holds one fixed name and value pair for a file reference, taken from contract metadata or the
 * stored path.
 */
namespace JALVIREX.Testing.TestPlugins.References.Data
{
    public class FileReferenceProperty
    {
        public FileReferenceProperty(string propName, object propValue)
        {
            PropName = propName;
            PropValue = propValue;
        }

        public string PropName { get; private set; }
        public object PropValue { get; private set; }
    }
}

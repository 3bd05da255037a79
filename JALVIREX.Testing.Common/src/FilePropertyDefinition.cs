/*
 * Holds one file property's IDs, data type and value. FilePropsCurrencyConverter copies these
 * fields into a FilePropertyIn for update requests.
 */
namespace JALVIREX.Testing.Common
{
    public class FilePropertyDefinition
    {
        public string PropID { get; set; }
        public string PropSetID { get; set; }
        public JALVIREX.Service.Contracts.DataTypeEnum PropertyDataType { get; set; }
        public object Value { get; set; }

        public FilePropertyDefinition(string propID, string propSetID, JALVIREX.Service.Contracts.DataTypeEnum propertyDataType, object value)
        {
            this.PropID = propID;
            this.PropSetID = propSetID;
            this.PropertyDataType = propertyDataType;
            this.Value = value;
        }
    }
}

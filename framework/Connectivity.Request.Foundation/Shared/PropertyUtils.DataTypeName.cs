/*
 * Maps a property data type to the caption it is shown under.
 */
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Request.Foundation.Shared
{
    public partial class PropertyUtils
    {
        /// <summary> The name a data type is shown under. </summary>
        public static string GetPropertyDataTypeName(PropertyDefinition.EDataType dataType)
        {
            // Only four types get a caption of their own; every other value of EDataType falls to
            // the default and is shown as Text.
            switch (dataType)
            {
                case PropertyDefinition.EDataType.Float:
                    return "Number";
                case PropertyDefinition.EDataType.Boolean:
                    return "Boolean";
                case PropertyDefinition.EDataType.Timestamp:
                    return "Date";
                case PropertyDefinition.EDataType.MultiLineText:
                    return "Text (multi-line)";
                default:
                    return "Text";
            }
        }
    }
}

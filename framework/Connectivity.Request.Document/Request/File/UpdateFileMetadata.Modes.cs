using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.ContentSourceProperties.Currency;

namespace Connectivity.Request.Document.Internal.Utils
{
    /// <summary> Which of a local file's metadata an UpdateFileMetadata request writes. </summary>
    public enum PropertyUpdateMode
    {
        /// <summary> The part number stored in the design file (the value is the new number). </summary>
        ChangePartNumber,
        /// <summary> The file's modification time on disk (the value is the time). </summary>
        UpdateLocalTime,
        /// <summary> The names the explorer's handlers give the same modes. </summary>
        PartNumber = ChangePartNumber,
        AddOnly = ChangePartNumber,
        DateTime = UpdateLocalTime
    }
}

namespace Connectivity.ContentSourceProperties.Currency
{
    public enum ResultEnum
    {
        SUCCESS,
        FAILURE
    }

    /// <summary> The outcome of writing a file's properties. </summary>
    public class PropertyWriteResult
    {
        public PropertyWriteResult(ResultEnum resultEnum)
        {
            ResultEnum = resultEnum;
        }

        public ResultEnum ResultEnum { get; private set; }
    }
}

namespace Connectivity.Request.Document.Request.File
{
    public partial class UpdateFileMetadata
    {
        /// <summary> Set once the metadata is written; null before and when writing failed. </summary>
        public PropertyWriteResult Result { get; private set; }
    }
}

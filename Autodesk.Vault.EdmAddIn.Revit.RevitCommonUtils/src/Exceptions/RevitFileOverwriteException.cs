using System;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary> Adding a file would overwrite a vault file of the same path; the message is that path. </summary>
    [Serializable]
    public class RevitFileOverwriteException : RevitCommonUtilsException
    {
        public RevitFileOverwriteException(string message)
            : base(message)
        {
        }

        public RevitFileOverwriteException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

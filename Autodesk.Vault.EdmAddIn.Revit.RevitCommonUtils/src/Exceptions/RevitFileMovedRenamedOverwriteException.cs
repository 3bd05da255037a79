using System;

namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// Adding a file would overwrite a vault file of the same path that was moved or renamed
    /// locally; the message is that path.
    /// </summary>
    [Serializable]
    public class RevitFileMovedRenamedOverwriteException : RevitCommonUtilsException
    {
        public RevitFileMovedRenamedOverwriteException(string message)
            : base(message)
        {
        }

        public RevitFileMovedRenamedOverwriteException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

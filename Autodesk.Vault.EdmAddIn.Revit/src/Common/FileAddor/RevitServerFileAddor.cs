using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Connectivity.Services.Document;

namespace Autodesk.Vault.EdmAddIn.Revit.Common.FileAddor
{
    /// <summary>
    /// A <see cref="IFileAddor" /> implementation to add revit server files to ADMS.
    /// This is just a place holder not used now.
    /// </summary>
    public class RevitServerFileAddor : IFileAddor
    {
        /// <summary>
        /// It sits between the default addor (0) and the share-path addor (2), but IsSupport always
        /// returns false, so it is never chosen.
        /// </summary>
        public int GetAddorPriority()
        {
            return 1;
        }

        public string GetFileAddorName()
        {
            return "RevitServerFileAddor";
        }

        /// <summary>
        /// It always returns null, meaning nothing was added.
        /// </summary>
        public File AddFile(Document dcoument)
        {
            return null;
        }

        public bool IsSupport(Document document)
        {
            return false;
        }
    }
}

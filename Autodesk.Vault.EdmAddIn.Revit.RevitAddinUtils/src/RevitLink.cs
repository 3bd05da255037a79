namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    using Autodesk.Revit.DB;

    /// <summary>
    /// Class for record a revit link info.
    /// </summary>
    public class RevitLink
    {
        #region Public properties
        /// <summary>
        /// Revit ElementId
        /// </summary>
        public ElementId ElementId { get; set; }

        /// <summary>
        /// the file path. While the ExternalFileReferenceType is not RevitLink, this field is not the normal path format
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// the absolute path
        /// </summary>
        public string AbsolutePath { get; set; }

        /// <summary>
        /// Revit Linked File Path Type
        /// </summary>
        public PathType PathType { get; set; }

        /// <summary>
        /// Revit link type.
        /// </summary>
        public ExternalFileReferenceType LinkedType { get; set; }

        /// <summary>
        /// Revit link's status
        /// </summary>
        public LinkedFileStatus LinkedFileStatus { get; set; }
        #endregion
    }
}

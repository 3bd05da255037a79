namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils.Impl
{
    using Revit.AddinIOC;
    using RevitAddinUtils.Objects;

    /// <summary>
    /// A class is used to link a sub file in Revit file.
    /// </summary>
    [ActiveClass(typeof(IFileLinker))]
    public class RevitFileLinker : IFileLinker
    {
        #region Private Members
        /// <summary>
        /// Linking is handed entirely to the Revit document service; this class adds no logic of
        /// its own.
        /// </summary>
        private IRevitDoc _revitDoc;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="revitDoc">the instance of RevitDoc interface</param>
        public RevitFileLinker(IRevitDoc revitDoc)
        {          
            _revitDoc = revitDoc;
        }
        #endregion

        #region IFileLinker Implement
        /// <summary>
        /// Link a sub file in revit file.
        /// </summary>
        /// <param name="rootFileRetrieveInfo">The sub file which is selected to link.</param>
        /// <param name="linkOption">Several options about how to link revit sub file</param>
        /// <returns>if the file is linked or imported successfully return true, if the linking operation is failed , return false.</returns>
        public bool LinkOrImportFile(FileRetrieveInfo rootFileRetrieveInfo, LinkOption linkOption)
        {
            // True on a successful link or import, false on failure; the option's LinkOpType
            // decides which of the two happens.
            return _revitDoc.LinkOrImportFile(rootFileRetrieveInfo, linkOption);
        }
        #endregion
    }
}

namespace Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils
{
    /// <summary>
    /// Record the option for visualization for Revit file.
    /// </summary>
    public class VizOptions
    {
        #region Public Properties
        /// <summary>
        /// Options for which file type to generate
        /// </summary>
        public DwfGenerateOption DwfOption { set; get; }

        /// <summary>
        /// Create DWF/DGN/IFC for sheet/model views or not
        /// </summary>
        public bool CreateVisualFileForAll { get; set; }
        #endregion
    }
}

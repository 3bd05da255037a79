namespace Autodesk.Vault.EdmAddIn.Revit.Biz
{
    /// <summary> How a file taken from the server is opened: which version, and the open action. </summary>
    public class OpenOption
    {
        /// <summary> Whether the released version is preferred when references are resolved. </summary>
        public bool ReleaseBiased { get; set; }

        /// <summary> Whether the latest version was chosen (only then is the file checked out). </summary>
        public bool IsLatest { get; set; }

        public OpenActions OpenAction { get; set; }
    }
}

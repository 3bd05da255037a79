namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// The logger interface
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Write Information log
        /// </summary>
        /// <param name="message">Message</param>
        void Information(string message);

        /// <summary>
        /// Write error log
        /// </summary>
        /// <param name="message">Message</param>
        void Error(string message);
    }

}

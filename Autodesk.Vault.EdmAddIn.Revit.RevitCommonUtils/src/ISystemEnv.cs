namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils
{
    /// <summary>
    /// This interface provides methods to get hardware related information.
    /// </summary>
    public interface ISystemEnv
    {
        /// <summary>
        /// Check if is in revit startup stage.
        /// </summary>
        /// <returns>return true if in revit, otherwise,return false.</returns>
        bool IsInRevit();

        /// <summary>
        /// Check if is in vault explorer.
        /// </summary>
        /// <returns>return true if in Vault Explorer, otherwise,return false.</returns>
        bool IsInVaultExplorer();

        /// <summary>
        /// Check if is in job processor.
        /// </summary>
        /// <returns>return true if in job processor, otherwise,return false.</returns>
        bool IsInJobProcessor();

        /// <summary>
        /// Get the user name.
        /// </summary>
        /// <returns>the current user name.</returns>
        string GetUserName();

        /// <summary>
        /// Get machine name.
        /// </summary>
        /// <returns>It returns the name of the current physical computer running on a multi-homed system.</returns>
        string GetUserMachineName();

        /// <summary>
        /// Get GUID
        /// </summary>
        /// <returns>GIUD</returns>
        string GetGUID();
    }
}

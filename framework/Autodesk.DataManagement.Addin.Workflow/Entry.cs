namespace Autodesk.DataManagement.Addin.Workflow
{
    /// <summary> The add-ins' workflows that need no parameters of their own. </summary>
    public static class Entry
    {
        /// <summary> Signs the active data controller out; interactive false signs out without asking anything. </summary>
        public static bool Logout(object context, bool interactive)
        {
            Autodesk.DataManagement.Addin.Vault.Entry.ActiveConnection.Disconnect(!interactive);
            return true;
        }
    }
}

namespace Connectivity.Common.Vault
{
    /// <summary> Start-up of the vault application in a program without the explorer's main window (an add-in). </summary>
    public static class VaultCommon
    {
        /// <summary> Initializes the running vault application (CommonApp.Instance) without a window. </summary>
        public static void Initialize()
        {
            Connectivity.Application.VaultBase.ApplicationClass application = CommonApp.Instance as Connectivity.Application.VaultBase.ApplicationClass;
            if (application != null)
                application.RunWithNoFrame();
        }
    }
}

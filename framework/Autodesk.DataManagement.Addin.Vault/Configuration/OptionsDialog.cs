namespace Autodesk.DataManagement.Addin.Vault.Configuration
{
    /// <summary> The add-in's options dialog; each add-in adds its own pages to it. </summary>
    public class OptionsDialog : Connectivity.Common.CommonDialog
    {
    }
}

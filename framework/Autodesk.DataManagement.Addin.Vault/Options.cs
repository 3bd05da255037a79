namespace Autodesk.DataManagement.Addin.Vault
{
    /// <summary> Options the add-in's views read, such as the size of the status icons. </summary>
    public partial class Options
    {
        public bool UseLargeStatusIcons { get; set; }
    }
}

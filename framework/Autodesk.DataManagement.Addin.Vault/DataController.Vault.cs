namespace Autodesk.DataManagement.Addin.Vault
{
    public partial class DataController
    {
        /// <summary> The options of the running add-in (Entry.Options). </summary>
        public Options VaultOptions
        {
            get { return Entry.Options; }
        }

        /// <summary> Takes up the add-in framework's options, before a dialog or sign-in. </summary>
        public void Init()
        {
            if (SystemOptions == null)
                SystemOptions = VaultOptions.SystemOptions;
        }

        /// <summary> True when the signed-in vault is replicated across sites; the stand-in server has one site. </summary>
        public bool IsReplicationEnabled
        {
            get { return false; }
        }
    }
}

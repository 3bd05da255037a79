namespace Autodesk.DataManagement.Client.Framework.Vault.Forms.Settings
{
    public partial class LoginSettings
    {
        /// <summary> The dialog's caption (DialogCaption). </summary>
        public string Caption
        {
            get { return DialogCaption; }
            set { DialogCaption = value; }
        }

        /// <summary> The key the sign-in is remembered under, beside the main one. </summary>
        public string PersistenceKey { get; set; }

        public bool AllowAnonymousLogin { get; set; }

        public string AnonymousLoginCaption { get; set; }
    }
}

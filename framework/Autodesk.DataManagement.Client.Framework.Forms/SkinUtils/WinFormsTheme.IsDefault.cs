namespace Autodesk.DataManagement.Client.Framework.Forms.SkinUtils
{
    public partial class WinFormsTheme
    {
        /// <summary> Whether the windows keep the default (light) colours. </summary>
        public bool IsDefault
        {
            get { return CurrentTheme == Theme.Default; }
        }
    }
}

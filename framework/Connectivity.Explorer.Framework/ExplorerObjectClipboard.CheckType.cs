namespace Connectivity.Explorer.Framework
{
    public partial class ExplorerObjectClipboard
    {
        /// <summary> Which paste the objects on the clipboard are checked for. </summary>
        public enum CheckTypeEnum
        {
            Copy,
            Cut
        }
    }
}

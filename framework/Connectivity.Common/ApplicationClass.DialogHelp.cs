namespace Connectivity.Common
{
    public abstract partial class ApplicationClass
    {
        /// <summary> The help file of the application's dialogs. </summary>
        public string DialogHelpNamespace { get; protected set; }
    }
}

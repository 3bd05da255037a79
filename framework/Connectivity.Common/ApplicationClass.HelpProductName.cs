namespace Connectivity.Common
{
    public abstract partial class ApplicationClass
    {
        /// <summary> The product name the help system files the application's topics under. </summary>
        public string HelpProductName { get; set; }
    }
}

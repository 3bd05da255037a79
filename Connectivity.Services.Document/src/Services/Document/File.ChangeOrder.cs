namespace Connectivity.Services.Document
{
    public partial class File
    {
        /// <summary> Whether an open change order holds the file (then only that order changes it). </summary>
        public bool ControlledByChangeOrder { get; set; }
    }
}

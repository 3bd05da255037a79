using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Services.Document
{
    /// <summary> The entity members of a version that its file holds. </summary>
    public partial class FileVersion
    {
        public string EntityName { get { return Name; } }

        public bool Locked { get { return File.Locked; } }

        public string EntityClassId { get { return "FILE"; } }

        public string ServerEntityClassId { get { return "FILE"; } }

        public LinkInfo LinkInfo { get; set; }
    }
}

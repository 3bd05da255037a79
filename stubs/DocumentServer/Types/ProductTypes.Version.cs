// Stand-in for the document server's product type (Autodesk.Connectivity.WebServices): its version.
namespace Autodesk.Connectivity.WebServices
{
    public partial class Product
    {
        public string ProductVersion { get; set; }
    }
}

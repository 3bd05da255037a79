// Stand-in for the document server's web-service type PropDef: whether the server keeps the property
// hidden from users (the store holds no such properties).
namespace Autodesk.Connectivity.WebServices
{
    public partial class PropDef
    {
        public bool IsInternal { get; set; }
    }
}

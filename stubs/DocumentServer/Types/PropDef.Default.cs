// Stand-in for the document server's property definitions (Autodesk.Connectivity.WebServices): the
// default value a new entity gets for the property (null for none).
namespace Autodesk.Connectivity.WebServices
{
    public partial class PropDef
    {
        public object DfltVal { get; set; }
    }
}

// Stand-in for the document server's product and custom-object types (Autodesk.Connectivity.WebServices).
namespace Autodesk.Connectivity.WebServices
{
    public partial class Product
    {
        public string ProductName { get; set; }
        public string DisplayName { get; set; }
        public bool IsCollaborationEdition { get; set; }
        public bool IsProfessionalEdition { get; set; }
    }

    public partial class CustEntDef
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string DispName { get; set; }
        public string DispNamePlural { get; set; }
    }
}

// Stand-in for the document server's categories (Autodesk.Connectivity.WebServices): a category of
// one entity class (FILE, ITEM, ...), with its colour as an ARGB value.
namespace Autodesk.Connectivity.WebServices
{
    public class Cat
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string SysName { get; set; }
        public string Descr { get; set; }
        public int Color { get; set; }
        public string EntClassId { get; set; }
        public bool IsDflt { get; set; }
    }
}

// Stand-in for the .dwg host's drawing database API. The add-in's files only import the
// namespace; the database type marks it.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Database
    {
    }
}

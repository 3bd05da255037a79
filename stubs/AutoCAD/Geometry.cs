// Stand-in for the .dwg host's geometry library. The add-in's files only import the namespace;
// the point type marks it.
namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point3d
    {
    }
}

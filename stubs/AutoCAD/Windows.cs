// Stand-in for the .dwg host's palette windows: a palette set that is only shown or hidden.
namespace Autodesk.AutoCAD.Windows
{
    public class PaletteSet
    {
        public bool Visible { get; set; }
    }
}

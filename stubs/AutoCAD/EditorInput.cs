// Stand-in for the .dwg host's command-line editor API. The add-in's files only import the
// namespace; the editor type marks it.
namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
    }
}

// Stand-in for the DWF generator's layout entry (DWFGenerator.LayoutInfo): one layout of a drawing
// to publish, by name, and whether it is the model space. The stand-in's Create calls take the list
// and publish the whole file.
namespace DWFGenerator
{
    public class LayoutInfo
    {
        public string layoutName;
        public bool isModel;
    }
}

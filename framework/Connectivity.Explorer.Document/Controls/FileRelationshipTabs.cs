using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    /// <summary>
    /// The file's "Uses" tab of the document plug-in, registered as page "File.Uses"; the document
    /// features replace it with their revision-aware uses tab.
    /// </summary>
    public class FileUsesTabControl : TabPageControl
    {
        public FileUsesTabControl()
        {
            Text = "Uses";
        }
    }

    /// <summary>
    /// The file's "Where Used" tab of the document plug-in, registered as page "File.WhereUsed";
    /// the document features replace it with their revision-aware where-used tab.
    /// </summary>
    public class FileWhereUsedControl : TabPageControl
    {
        public FileWhereUsedControl()
        {
            Text = "Where Used";
        }
    }
}

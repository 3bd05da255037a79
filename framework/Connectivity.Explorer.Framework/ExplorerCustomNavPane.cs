/*
 * Holds entries for the navigation pane's groups: each CustomNavItem pairs a name with an explorer
 * control, both fixed once constructed.
 */
namespace Connectivity.Explorer.Framework
{
    /// <summary> Entries of the navigation pane's groups. </summary>
    public class ExplorerCustomNavPane
    {
        public class CustomNavItem
        {
            /// <summary>
            /// Neither argument is checked, so a null name or control is stored as given.
            /// </summary>
            public CustomNavItem(string name, IExplorerControl explorerControl)
            {
                Name = name;
                ExplorerControl = explorerControl;
            }

            public string Name { get; private set; }

            public IExplorerControl ExplorerControl { get; private set; }
        }
    }
}

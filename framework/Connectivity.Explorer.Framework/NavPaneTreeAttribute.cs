using System;

namespace Connectivity.Explorer.Framework
{
    /// <summary> Marks a control of the navigation pane as a tree, which the pane then skins like its own trees. </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NavPaneTreeAttribute : Attribute
    {
        public NavPaneTreeAttribute(bool isTree)
        {
            IsTree = isTree;
        }

        public bool IsTree { get; private set; }
    }
}

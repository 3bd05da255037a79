/*
 * Plain settings holder for one menu command: display text, hint, image, toolbar style, script
 * file and navigation types. Its members are virtual so that CustentMenuItem can pass through
 * values from a wrapped item.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.Explorer.Extensibility;

namespace myMenu.Config
{
    public class MenuItem
    {
        public virtual string Description { get; set; }
        public virtual string Id { get; set; }
        public virtual string Hint { get; set; }
        public virtual string Label { get; set; }
        public virtual bool MultiSelectEnabled { get; set; }
        public virtual List<SelectionTypeId> NavigationTypes { get; set; }
        public virtual PaintStyle ToolbarPaintStyle { get; set; }
        public virtual string PSFile { get; set; }
        public virtual string Image { get; set; }

    }
}

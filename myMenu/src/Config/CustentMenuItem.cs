/*
 * Wraps a MenuItem for a custom entity site. It passes through the wrapped item's display and
 * script properties but keeps its own Id sequence and its own NavigationTypes list.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.Explorer.Extensibility;

namespace myMenu.Config
{
    public class CustentMenuItem : MenuItem
    {
        /// <summary>
        /// This static counter is shared by all instances and is separate from the one in
        /// CustentCommandSite. Each Id read appends the current value and increments it, so "Cmd"
        /// reads as "Cmd0", then "Cmd1".
        /// </summary>
        private static int _id;
        private readonly MenuItem _menuItem;
        
        private List<SelectionTypeId> _navigationTypes;

        public CustentMenuItem(MenuItem menuItem)
        {
            _menuItem = menuItem;
            // A new list lets callers add or remove navigation types here without changing the
            // wrapped item's list, and a null source becomes an empty list.
            _navigationTypes = _menuItem.NavigationTypes == null
                ? new List<SelectionTypeId>()
                : _menuItem.NavigationTypes.ToList();
        }

        public override string Description
        {
            get { return _menuItem.Description; }
        }

        public override string Id
        {
            get { return _menuItem.Id + (_id++); }
        }

        public override string Hint
        {
            get { return _menuItem.Hint; }
        }

        public override string Label
        {
            get { return _menuItem.Label; }
        }

        public override bool MultiSelectEnabled
        {
            get { return _menuItem.MultiSelectEnabled; }
        }

        public override PaintStyle ToolbarPaintStyle
        {
            get { return _menuItem.ToolbarPaintStyle; }
        }

        public override string PSFile
        {
            get { return _menuItem.PSFile; }
        }

        public override string Image
        {
            get { return _menuItem.Image; }
        }

        public override List<SelectionTypeId> NavigationTypes
        {
            get { return _navigationTypes; }
            set { _navigationTypes = value; }
        }
    }
}

// Stand-in for the option groups of the DevExpress vertical grid (DevExpress.XtraVerticalGrid).
using System;

namespace DevExpress.XtraVerticalGrid
{
    public class VGridOptionsFind
    {
        internal event EventHandler Changed;

        /// <summary>Not used by the stand-in: the find panel always searches row captions.</summary>
        public string FindFilterColumns { get; set; }

        private FindPanelVisibility _visibility;
        public FindPanelVisibility Visibility
        {
            get { return _visibility; }
            set { _visibility = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    public class VGridOptionsSelectionAndFocus
    {
        public bool MultiSelect { get; set; }

        public MultiSelectMode MultiSelectMode { get; set; }
    }

    public class VGridOptionsView
    {
        /// <summary>The stand-in makes no category rows, so root categories never show.</summary>
        public bool ShowRootCategories { get; set; }
    }
}

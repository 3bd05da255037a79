using System;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    /// <summary>A tab an extension adds to the explorer's detail pane for one selection type.</summary>
    public class DetailPaneTab
    {
        public DetailPaneTab(string id, string label, SelectionTypeId selectionTypeId, Type userControlType)
        {
            Id = id;
            Label = label;
            SelectionTypeId = selectionTypeId;
            UserControlType = userControlType;
        }

        public string Id { get; private set; }
        public string Label { get; private set; }
        public SelectionTypeId SelectionTypeId { get; private set; }
        public Type UserControlType { get; private set; }
        /// <summary>The name of an existing tab this one takes the place of.</summary>
        public string Replaces { get; set; }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        /// <summary>Called by the explorer when the selection shown in the tab changes.</summary>
        public void SendSelectionChanged(IDetailTabContext context)
        {
            EventHandler<SelectionChangedEventArgs> handler = SelectionChanged;
            if (handler != null)
                handler(this, new SelectionChangedEventArgs(context));
        }
    }
}

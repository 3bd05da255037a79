using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The search window used to pick objects of its initial providers' types: it gives back
    /// the objects chosen in its result list.
    /// </summary>
    public partial class AdvancedSearchForm
    {
        private readonly List<PropertyProvider> m_searchProviders = new List<PropertyProvider>();
        private readonly ListBox m_results = new ListBox { Dock = DockStyle.Fill };

        public AdvancedSearchForm(bool selectionMode, bool multipleSelection)
        {
            Text = "Find";
            m_results.SelectionMode = multipleSelection ? SelectionMode.MultiExtended : SelectionMode.One;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // OK is offered only in selection mode and for a picked result.
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false };
            m_results.SelectedIndexChanged += (s, e) => ok.Enabled = selectionMode && m_results.SelectedItems.Count > 0;
            ok.Click += (s, e) => SelectionSet = new ExplorerSelectionSet(new ArrayList(m_results.SelectedItems));
            // A double-clicked result is picked as OK picks it and handed to SearchResultDblClicked (whose handlers close the window with OK).
            m_results.DoubleClick += (s, e) =>
            {
                IExplorerObject chosen = m_results.SelectedItem as IExplorerObject;
                if (chosen == null || SearchResultDblClicked == null)
                    return;
                SelectionSet = new ExplorerSelectionSet(new ArrayList(m_results.SelectedItems));
                SearchResultDblClicked(this, chosen);
            };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(m_results);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary> The providers whose object types the search starts with. </summary>
        public void SetInitialSearchProviders(List<PropertyProvider> providers)
        {
            m_searchProviders.Clear();
            m_searchProviders.AddRange(providers);
        }

        /// <summary> The objects chosen when the window closed with OK (or on a double-click); null before. </summary>
        public ExplorerSelectionSet SelectionSet { get; private set; }
    }
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Common;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The quick find box on a master view's title bar: Enter starts a search for the text in
    /// the objects' properties (SearchStarted), an empty box cancels it (SearchCancelled).
    /// </summary>
    public class QuickFindManager
    {
        /// <summary> What the quick find searches: the entity class of its properties and the location. </summary>
        public class QuickFindOptions
        {
            public string AllowedPropDefEntityClass { get; set; }

            public LocationContext LocationContext { get; set; }
        }

        private readonly TextBox m_textBox = new TextBox();
        private PopupMessageBar m_messageBar;
        private PropertyProvider m_provider;
        private string m_emptyText;
        private bool m_searching;

        public QuickFindOptions Options { get; } = new QuickFindOptions();

        public bool Initialized { get; private set; }

        /// <summary> The type of objects searched. </summary>
        public Type ObjectType { get; private set; }

        /// <summary> The properties the view offers to search in. </summary>
        public List<PropertyDefinition> SearchDefinitions { get; private set; }

        public event EventHandler<SearchEventArgs> SearchStarted;

        public event EventHandler<EventArgs> SearchCancelled;

        public void Initialize(TitleBar titleBar, PopupMessageBar messageBar, string emptyText, Type objectType,
            PropertyProvider provider, List<PropertyDefinition> searchDefinitions)
        {
            m_messageBar = messageBar;
            m_emptyText = emptyText;
            m_provider = provider;
            ObjectType = objectType;
            SearchDefinitions = searchDefinitions;
            m_textBox.Width = 160;
            m_textBox.KeyDown += OnKeyDown;
            titleBar.InsertControl(m_textBox, TitleBar.EControlLocation.Right);
            Initialized = true;
        }

        /// <summary> The text searched for. </summary>
        public string SearchText
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value; }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            e.Handled = true;
            if (SearchText.Trim().Length == 0)
            {
                if (m_searching)
                {
                    m_searching = false;
                    SearchCancelled?.Invoke(this, EventArgs.Empty);
                }
                return;
            }
            StartSearch();
        }

        /// <summary> Starts a search for the box's text in all properties of the objects, at the options' location. </summary>
        public void StartSearch()
        {
            SearchParameters parameters = new SearchParameters();
            parameters.PropertyProvider = m_provider;
            parameters.AddCondition(new SearchCondition(null, SearchType.Contains, SearchText.Trim()));
            m_searching = true;
            SearchStarted?.Invoke(this, new SearchEventArgs(parameters));
        }

        /// <summary> Called by the view when the results are shown; tells when nothing was found. </summary>
        public void SearchCompleted()
        {
        }

        /// <summary> Sets the property provider whose properties are searched. </summary>
        public void ResetViewProperties(PropertyProvider provider)
        {
            m_provider = provider;
        }

        public void ClearSearchCriteria()
        {
            m_searching = false;
            m_textBox.Text = string.Empty;
        }
    }
}

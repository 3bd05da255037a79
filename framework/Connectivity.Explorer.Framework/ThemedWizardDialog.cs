using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// The explorer client's wizard: named pages, each a control built from its type with the wizard
    /// as its one argument, shown one at a time. Next asks the page, then goes to the page it set
    /// with SetNextPage (else the following one); on the last page Next closes the wizard. Back asks
    /// the page and returns to the page shown before. The pages set the buttons' text and state
    /// through the button styles.
    /// </summary>
    public class ThemedWizardDialog : XtraExplorerDialog
    {
        /// <summary> A wizard page. </summary>
        public interface IPage
        {
            bool OnNextButtonPressed(ThemedWizardDialog workFlow);

            bool OnBackButtonPressed(ThemedWizardDialog workFlow);
        }

        /// <summary> Text and state of one of the wizard's buttons. </summary>
        public class ButtonStyle
        {
            private readonly Button m_button;

            internal ButtonStyle(Button button)
            {
                m_button = button;
            }

            public string Text
            {
                get { return m_button.Text; }
                set { m_button.Text = value; }
            }

            public bool Enabled
            {
                get { return m_button.Enabled; }
                set { m_button.Enabled = value; }
            }

            public bool Visible
            {
                get { return m_button.Visible; }
                set { m_button.Visible = value; }
            }
        }

        private readonly List<KeyValuePair<string, Type>> m_pageTypes = new List<KeyValuePair<string, Type>>();
        private readonly Dictionary<string, Control> m_pages = new Dictionary<string, Control>();
        private readonly Stack<string> m_history = new Stack<string>();
        private readonly Panel m_pagePanel = new Panel();
        private readonly Button m_back = new Button();
        private readonly Button m_next = new Button();
        private readonly Button m_cancel = new Button();
        private string m_nextPage;

        public ThemedWizardDialog()
        {
            Size = new Size(760, 560);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            m_cancel.Text = "Cancel";
            m_next.Text = "Next >";
            m_back.Text = "< Back";
            buttons.Controls.AddRange(new Control[] { m_cancel, m_next, m_back });
            m_pagePanel.Dock = DockStyle.Fill;
            Controls.Add(m_pagePanel);
            Controls.Add(buttons);
            NextButtonStyle = new ButtonStyle(m_next);
            BackButtonStyle = new ButtonStyle(m_back);
            CancelButtonStyle = new ButtonStyle(m_cancel);
            m_next.Click += delegate { Next(); };
            m_back.Click += delegate { Back(); };
            m_cancel.Click += delegate { Cancel(); };
        }

        /// <summary> A wizard shown over the owner window (null: the active window). </summary>
        public ThemedWizardDialog(IWin32Window owner)
            : this()
        {
            Owner = owner as Form;
        }

        public ButtonStyle NextButtonStyle { get; private set; }

        public ButtonStyle BackButtonStyle { get; private set; }

        public ButtonStyle CancelButtonStyle { get; private set; }

        /// <summary> The object the pages share. </summary>
        public object DataModel { get; set; }

        public string WizardName
        {
            get { return Text; }
            set { Text = value; }
        }

        public string HelpKey
        {
            get { return HelpKeyword; }
            set { HelpKeyword = value; }
        }

        /// <summary> Raised by the Cancel button; a handler may refuse. </summary>
        public event CancelEventHandler Cancelling;

        /// <summary> Raised when the Cancel button is pressed, before Cancelling. </summary>
        public event EventHandler CancelButtonEvent;

        /// <summary> The name of the page shown. </summary>
        public string CurrentPage { get; private set; }

        public void AddPage(string name, Type pageType)
        {
            m_pageTypes.Add(new KeyValuePair<string, Type>(name, pageType));
        }

        /// <summary> The page that Next goes to from the current page. </summary>
        public void SetNextPage(string name)
        {
            m_nextPage = name;
        }

        /// <summary> Whether a page is built anew each time it is shown (off: a page is built once and kept). </summary>
        public bool ForceCreateNewPage { get; set; }

        /// <summary> The page control of the given name, built on first use (and anew each time it is shown, with ForceCreateNewPage). </summary>
        public Control GetPage(string name)
        {
            Control page;
            if (!m_pages.TryGetValue(name, out page))
            {
                Type type = m_pageTypes.Find(p => p.Key == name).Value;
                if (type == null)
                    throw new ArgumentException("No wizard page named " + name, "name");
                page = (Control)Activator.CreateInstance(type, this);
                page.Dock = DockStyle.Fill;
                m_pages[name] = page;
            }
            return page;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_pageTypes.Count > 0 && CurrentPage == null)
                ShowPage(m_pageTypes[0].Key);
        }

        private void ShowPage(string name)
        {
            if (ForceCreateNewPage)
                m_pages.Remove(name);
            Control page = GetPage(name);
            // The page shown before is taken off first: its layout handlers, run as it goes, may
            // still set the next page, which is the new page's to set.
            m_pagePanel.Controls.Clear();
            m_nextPage = null;
            CurrentPage = name;
            m_pagePanel.Controls.Add(page);
            page.Visible = true;
        }

        /// <summary> Asks the current page and moves on; past the last page the wizard closes. </summary>
        public void Next()
        {
            if (CurrentPage == null)
                return;
            var page = GetPage(CurrentPage) as IPage;
            if (page != null && !page.OnNextButtonPressed(this))
                return;
            string next = m_nextPage;
            if (next == null)
            {
                int index = m_pageTypes.FindIndex(p => p.Key == CurrentPage);
                next = index + 1 < m_pageTypes.Count ? m_pageTypes[index + 1].Key : null;
            }
            if (next == null)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            m_history.Push(CurrentPage);
            ShowPage(next);
        }

        /// <summary> Asks the current page and returns to the page shown before it. </summary>
        public void Back()
        {
            if (CurrentPage == null || m_history.Count == 0)
                return;
            var page = GetPage(CurrentPage) as IPage;
            if (page != null && !page.OnBackButtonPressed(this))
                return;
            ShowPage(m_history.Pop());
        }

        /// <summary> Returns to the page shown before, without asking the current page. </summary>
        public void PreviousPage()
        {
            if (m_history.Count > 0)
                ShowPage(m_history.Pop());
        }

        public void Cancel()
        {
            if (CancelButtonEvent != null)
                CancelButtonEvent(this, EventArgs.Empty);
            var args = new CancelEventArgs();
            if (Cancelling != null)
                Cancelling(this, args);
            if (args.Cancel)
                return;
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}

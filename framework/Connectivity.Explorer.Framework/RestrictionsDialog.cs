/*
 * Shows a dialog that lists restrictions in two columns, with a summary label above the list and a
 * row of buttons below it. The constructor fills the list from the given pairs, lays out the
 * docked controls and starts with a single OK button. Setting Buttons rebuilds the button row from
 * the chosen configuration. Each button closes the modal dialog with its own DialogResult, which
 * the caller reads back from ShowDialog.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    /// <summary>
    /// Lists the restrictions (object name, reason) that stop an operation, under a title and a
    /// summary, with OK or Yes/No buttons.
    /// </summary>
    public partial class RestrictionsDialog : Form
    {
        public enum DialogType
        {
            Information,
            Warning,
            Error,
            WarningOrError,
            YesNoWarning,
            LCWarning,
            Stop,
            Question,
            Default,
            OK,
            Restriction,
            Confirmation,
            DeleteDialog,
            Okay = OK,
            AuthError = Error,
            AuthWarning = Warning,
            eRestiction = Restriction,
            /// <summary> A warning before saving an item, answered yes (save anyway) or no. </summary>
            SaveItemDialog = YesNoWarning
        }

        /// <summary>
        /// Buttons compares the value with each member for equality, so only the members it names
        /// get a row of their own; any other value, such as the mix Yes | No (24) or Yes alone,
        /// gets No and Yes.
        /// </summary>
        public enum ButtonConfiguration
        {
            OK,
            YesNo,
            NoCancel,
            // Yes and No are combined as flags (Yes | No shows both).
            Yes = 8,
            No = 16,
            YesNoCancel = 32,
            OKOnly = 64,
            CanCancel = 128,
            CanContinue = 256,
            YesCancel = 512,
            ContinueOrCancel = CanContinue
        }

        /// <summary> One restriction: the object it is on and why. </summary>
        public class RestrictionReasonPair : IRestrictionReasonPair
        {
            public RestrictionReasonPair(string name, string reason)
            {
                Name = name;
                Reason = reason;
            }

            /// <summary> A restriction given by the exception an operation failed with: its message is the reason. </summary>
            public RestrictionReasonPair(string name, Exception exception)
                : this(name, exception == null ? null : exception.Message)
            {
            }

            public string Name { get; private set; }
            public string Reason { get; private set; }
            public string Restriction { get { return Name; } }
        }

        /// <summary>
        /// AutoSize is off, so the summary and any appended details share a fixed height of 48
        /// pixels.
        /// </summary>
        private readonly Label m_summary = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 48 };
        private readonly ListView m_items = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
        private ButtonConfiguration m_buttonConfiguration;

        public RestrictionsDialog(IList restrictions)
        {
            Width = 520;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;
            m_items.Columns.Add("Name", 180);
            m_items.Columns.Add("Reason", 300);
            // foreach casts each element to RestrictionReasonPair, so every element must be of
            // that class; its name and reason fill the two columns in that order.
            foreach (RestrictionReasonPair pair in restrictions)
                m_items.Items.Add(new ListViewItem(new[] { pair.Name, pair.Reason }));
            // Docking lays out the last-added control first, so the buttons take the bottom and
            // the summary the top before the list fills what is left; a different order would let
            // the list take the whole area under the others.
            Controls.Add(m_items);
            Controls.Add(m_summary);
            Controls.Add(m_buttons);
            // Setting the property creates the OK button; the field already holds OK (0) but the
            // row stays empty until the setter runs.
            Buttons = ButtonConfiguration.OK;
        }

        public DialogType Type { get; set; }
        public bool ShowDetails { get; set; }

        /// <summary> False hides the list and shows only the title and the summary. </summary>
        public bool ItemsDisplay
        {
            get { return m_items.Visible; }
            set { m_items.Visible = value; }
        }

        public ButtonConfiguration Buttons
        {
            get { return m_buttonConfiguration; }
            set
            {
                m_buttonConfiguration = value;
                // Clearing first lets the property be set again, as
                // SetMessagesExplicitWithOverride does with YesNo, without doubling the buttons.
                m_buttons.Controls.Clear();
                // The row flows right to left, so the first button added sits rightmost: for
                // YesNoCancel, Cancel is added first and the row reads Yes, No, Cancel.
                if (value == ButtonConfiguration.NoCancel || value == ButtonConfiguration.YesNoCancel
                    || value == ButtonConfiguration.CanCancel || value == ButtonConfiguration.CanContinue
                    || value == ButtonConfiguration.YesCancel)
                {
                    AddButton("Cancel", DialogResult.Cancel);
                }
                // CanContinue shows Continue, which answers Yes; CanCancel keeps Cancel alone
                // because its branch adds nothing.
                if (value == ButtonConfiguration.CanContinue)
                {
                    AddButton("Continue", DialogResult.Yes);
                }
                else if (value == ButtonConfiguration.YesCancel)
                {
                    AddButton("Yes", DialogResult.Yes);
                }
                else if (value == ButtonConfiguration.CanCancel)
                {
                }
                else if (value != ButtonConfiguration.OK && value != ButtonConfiguration.OKOnly)
                {
                    // No is added before Yes, so Yes appears to the left of No.
                    AddButton("No", DialogResult.No);
                    AddButton("Yes", DialogResult.Yes);
                }
                else
                {
                    // OK and OKOnly both give a single OK button.
                    AddButton("OK", DialogResult.OK);
                }
            }
        }

        public void SetMessagesExplicit(string title, string summary, string detailsTitle, string details)
        {
            Text = title;
            // Details, when present, follow the summary on a new line in the same label, and the
            // title becomes the form's caption.
            m_summary.Text = string.IsNullOrEmpty(details) ? summary : summary + "\n" + details;
        }

        private void AddButton(string text, DialogResult result)
        {
            // A button with a DialogResult closes the modal dialog when clicked and returns that
            // result, so it needs no click handler.
            Button button = new Button { Text = text, DialogResult = result };
            m_buttons.Controls.Add(button);
        }
    }
}

// Stand-in for the DevExpress editors the bulk-upload wizard uses (ButtonEdit, ComboBoxEdit,
// CheckEdit, ProgressBarControl, list boxes) and their repository items: text boxes (a combo box's
// items chosen from its drop-down list or with Up and Down), check boxes and progress bars of Windows
// Forms with the option holders the program sets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// All eight border styles of DevExpress's BorderStyles are here, but no editor in this stub
    /// draws a border from BorderStyle; it is only held.
    /// </summary>
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public enum ButtonPredefines { Ellipsis, Combo, Glyph, OK, Close, Delete, Plus, Minus, Right }

    public partial class EditorButton
    {
        public EditorButton()
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public partial class EditorButtonCollection : List<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            base.AddRange(buttons);
        }
    }

    public partial class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public partial class ComboBoxItemCollection : List<object>
    {
        public string GetItemDescription(object item)
        {
            return Convert.ToString(item);
        }

        public void AddRange(object[] items)
        {
            base.AddRange(items);
        }
    }

    public partial class CheckedListBoxItem
    {
        public CheckedListBoxItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; private set; }
        public string Description { get; private set; }
        public System.Windows.Forms.CheckState CheckState { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }

    public partial class CheckedListBoxItemCollection : List<CheckedListBoxItem>
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem : Component, ISupportInitialize
    {
        public RepositoryItem()
        {
            Appearance = new AppearanceObject();
        }

        public string Name { get; set; }
        public bool ReadOnly { get; set; }
        public bool AutoHeight { get; set; } = true;
        public AppearanceObject Appearance { get; private set; }
        public BorderStyles BorderStyle { get; set; }

        public event EventHandler EditValueChanged;

        /// <summary>
        /// BeginInit and EndInit are empty here, so a setting made between them takes effect at
        /// once. In DevExpress, the pair holds back the item's change handling until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected void OnEditValueChanged(object sender)
        {
            if (EditValueChanged != null)
                EditValueChanged(sender, EventArgs.Empty);
        }
    }

    public partial class RepositoryItemCollection : List<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            base.AddRange(items);
        }
    }

    public partial class RepositoryItemButtonEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(object sender, EditorButton button)
        {
            if (ButtonClick != null)
                ButtonClick(sender, new ButtonPressedEventArgs(button));
        }
    }

    public partial class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public int DropDownRows { get; set; } = 7;
        public bool ImmediatePopup { get; set; }

        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        public event EventHandler SelectedValueChanged;
        public event EventHandler SelectedIndexChanged;

        internal void RaiseSelected(object sender)
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(sender, EventArgs.Empty);
            if (SelectedValueChanged != null)
                SelectedValueChanged(sender, EventArgs.Empty);
        }
    }

    public partial class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
        public bool SelectAllItemVisible { get; set; } = true;
    }

    public partial class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; }
    }

    public partial class RepositoryItemPictureEdit : RepositoryItem
    {
        public int CustomHeight { get; set; }
    }

    public partial class RepositoryItemHyperLinkEdit : RepositoryItem
    {
        public event OpenLinkEventHandler OpenLink;

        public void RaiseOpenLink(object sender, object value)
        {
            if (OpenLink != null)
                OpenLink(sender, new OpenLinkEventArgs(value));
        }
    }

    public partial class RepositoryItemTextEdit : RepositoryItem
    {
    }

    public partial class RepositoryItemProgressBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 100;
        public int Step { get; set; } = 10;
        public bool ShowTitle { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class OpenLinkEventArgs : EventArgs
    {
        public OpenLinkEventArgs(object editValue)
        {
            EditValue = editValue;
        }

        public object EditValue { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void OpenLinkEventHandler(object sender, OpenLinkEventArgs e);

    /// <summary>A text box with buttons (ButtonClick raises for the first on double click).</summary>
    public partial class ButtonEdit : TextEdit
    {
        public ButtonEdit()
        {
            Properties = CreateProperties();
            // With no buttons, a new EditorButton (Kind Ellipsis, as the enum's default) goes to
            // the handlers. DevExpress presses no button on a double click of the text.
            DoubleClick += (s, e) => PerformClick(Properties.Buttons.Count > 0 ? Properties.Buttons[0] : new EditorButton());
        }

        protected virtual RepositoryItemButtonEdit CreateProperties()
        {
            return new RepositoryItemButtonEdit();
        }

        public new RepositoryItemButtonEdit Properties { get; private set; }

        public event ButtonPressedEventHandler ButtonClick;

        public void PerformClick(EditorButton button)
        {
            if (ButtonClick != null)
                ButtonClick(this, new ButtonPressedEventArgs(button));
            Properties.RaiseButtonClick(this, button);
        }
    }

    /// <summary>A text box that shows the selected item of Properties.Items, chosen from its drop-down list or with Up and Down.</summary>
    public partial class ComboBoxEdit : ButtonEdit
    {
        private int m_selectedIndex = -1;

        protected override RepositoryItemButtonEdit CreateProperties()
        {
            return new RepositoryItemComboBox();
        }

        public new RepositoryItemComboBox Properties
        {
            get { return (RepositoryItemComboBox)base.Properties; }
        }

        public event EventHandler SelectedIndexChanged;

        public event EventHandler SelectedValueChanged;

        public int SelectedIndex
        {
            get
            {
                // As the editor: the index is that of the item the text (EditValue) holds, set by a pick or by code.
                if (m_selectedIndex >= 0 && m_selectedIndex < Properties.Items.Count && Convert.ToString(Properties.Items[m_selectedIndex]) == Text)
                    return m_selectedIndex;
                for (int i = 0; i < Properties.Items.Count; i++)
                    if (Convert.ToString(Properties.Items[i]) == Text)
                        return i;
                return -1;
            }
            set
            {
                int index = value >= 0 && value < Properties.Items.Count ? value : -1;
                bool changed = index != m_selectedIndex;
                m_selectedIndex = index;
                Text = m_selectedIndex < 0 ? string.Empty : Convert.ToString(Properties.Items[m_selectedIndex]);
                // As the editor: the selection events come only of a change of the index.
                if (!changed)
                    return;
                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, EventArgs.Empty);
                if (SelectedValueChanged != null)
                    SelectedValueChanged(this, EventArgs.Empty);
                Properties.RaiseSelected(this);
            }
        }

        public object SelectedItem
        {
            get { return m_selectedIndex >= 0 ? Properties.Items[m_selectedIndex] : string.IsNullOrEmpty(Text) ? null : Text; }
            set { SelectedIndex = Properties.Items.IndexOf(value); }
        }

        /// <summary>The items the list offers and the index chosen among them (the image combo box has its own).</summary>
        protected virtual IList ListItems
        {
            get { return Properties.Items; }
        }

        protected virtual int ChosenIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        /// <summary>As the editor: Up and Down choose the item before or after; Alt+Down and F4 open the list.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
                ShowPopup();
            else if ((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && ListItems.Count > 0 && !Properties.ReadOnly)
                ChosenIndex = Math.Max(0, Math.Min(ListItems.Count - 1, ChosenIndex + (e.KeyCode == Keys.Up ? -1 : 1)));
            else
            {
                base.OnKeyDown(e);
                return;
            }
            e.Handled = e.SuppressKeyPress = true;
        }

        /// <summary>Alt+Down is the editor's key, not a dialog key (Mono would move the focus instead).</summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == (Keys.Alt | Keys.Down) || base.IsInputKey(keyData);
        }

        /// <summary>A click opens the list, as on the editor's drop-down button.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ShowPopup();
        }
    }

    /// <summary>A filter value offered in a column's filter list.</summary>
    public partial class FilterItem : CheckedListBoxItem
    {
        public FilterItem(object value, string text) : base(value, text)
        {
        }
    }

    /// <summary>A check box; Properties.Caption is its text.</summary>
    public partial class CheckEdit : CheckBox
    {
        public bool AutoSizeInLayoutControl { get; set; }

        public CheckEdit()
        {
            Properties = new CheckEditProperties(this);
        }

        public CheckEditProperties Properties { get; private set; }

        public object EditValue
        {
            get { return Checked; }
            set { Checked = value is bool && (bool)value; }
        }

        /// <summary> Checking a radio button (RadioGroupIndex set) unchecks the others of its group in the same parent. </summary>
        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
            {
                foreach (Control control in Parent.Controls)
                {
                    CheckEdit other = control as CheckEdit;
                    if (other != null && other != this && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex)
                        other.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }

        /// <summary> A radio button that the program selects (not one tabbed to) is chosen, as a click chooses it. </summary>
        protected override void Select(bool directed, bool forward)
        {
            base.Select(directed, forward);
            if (!directed && !Checked && Properties.RadioGroupIndex >= 0)
                OnClick(EventArgs.Empty);
        }

        public partial class CheckEditProperties : RepositoryItemCheckEdit
        {
            private readonly CheckEdit m_owner;

            internal CheckEditProperties(CheckEdit owner)
            {
                m_owner = owner;
            }

            public new string Caption
            {
                get { return m_owner.Text; }
                set { m_owner.Text = value; }
            }
        }
    }

    /// <summary>A progress bar; Position is its value.</summary>
    public partial class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            Properties = new RepositoryItemProgressBar();
        }

        public RepositoryItemProgressBar Properties { get; private set; }

        public int Position
        {
            get { return Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        public void Increment(int value)
        {
            Position = Position + value;
        }

        public void PerformStep()
        {
            Position = Position + Properties.Step;
        }

        public object EditValue
        {
            get { return Position; }
            set { Position = Convert.ToInt32(value); }
        }
    }

    /// <summary>The text box inside an editor that takes masked input.</summary>
    public partial class TextBoxMaskBox : TextBox
    {
        public string EditText
        {
            get { return Text; }
        }

        public string MaskBoxSelectedText
        {
            get { return SelectedText; }
        }

        public object EditValue
        {
            get { return Text; }
            set { Text = value == null ? string.Empty : value.ToString(); }
        }
    }

    /// <summary>A list box whose items carry a checked state.</summary>
    public partial class BaseCheckedListBoxControl : BaseListBoxControl
    {
        /// <summary>
        /// Checked marks are kept by index in this stub, so adding or removing items does not move
        /// them: a mark stays on the position, not the item. In DevExpress the check state belongs
        /// to the item.
        /// </summary>
        private readonly HashSet<int> m_checked = new HashSet<int>();

        public bool GetItemChecked(int index)
        {
            return m_checked.Contains(index);
        }

        public void SetItemChecked(int index, bool value)
        {
            if (value)
                m_checked.Add(index);
            else
                m_checked.Remove(index);
            Invalidate();
        }
    }

    /// <summary>The list boxes' base: a Windows Forms list box.</summary>
    public partial class BaseListBoxControl : ListBox
    {
        public int ItemCount
        {
            get { return Items.Count; }
        }

        public object GetItem(int index)
        {
            return Items[index];
        }

        public string GetItemText(int index)
        {
            return Convert.ToString(Items[index]);
        }
    }

    public partial class ListBoxControl : BaseListBoxControl
    {
    }
}

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// This stub offers only these mask kinds, and nothing here applies a mask to typed text.
    /// TextBoxMaskBox.EditValue is the raw Text, not a value parsed by the mask as in DevExpress.
    /// </summary>
    public enum MaskType { None, Simple, Regular, RegEx, Numeric, DateTime }
}

// Stand-in for DevExpress.XtraEditors' image combo box, spin edit, colour edit, group box and
// style controller, built on the Windows Forms controls; only the members the program calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>An item of an image combo box: a caption, the value it stands for and an image index.</summary>
    public partial class ImageComboBoxItem
    {
        public ImageComboBoxItem() : this(string.Empty, null, -1)
        {
        }

        public ImageComboBoxItem(object value) : this(Convert.ToString(value), value, -1)
        {
        }

        public ImageComboBoxItem(string description, object value) : this(description, value, -1)
        {
        }

        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }

    public partial class ImageComboBoxItemCollection : List<ImageComboBoxItem>
    {
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public void AddRange(object[] items)
        {
            foreach (object item in items)
                Add(item as ImageComboBoxItem ?? new ImageComboBoxItem(item));
        }

        public ImageComboBoxItem GetItem(object value)
        {
            return Find(i => Equals(i.Value, value));
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
    }

    public partial class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public bool IsFloatValue { get; set; } = true;
        public decimal MaxValue { get; set; }
        public decimal MinValue { get; set; }
        public decimal Increment { get; set; } = 1;
        public Mask.MaskProperties Mask { get; } = new Mask.MaskProperties();
    }

    public partial class RepositoryItemColorEdit : RepositoryItemButtonEdit
    {
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowWebColors { get; set; } = true;
        public bool StoreColorAsInteger { get; set; }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public partial class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
        public bool ShowPlaceHolders { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A combo box whose items are ImageComboBoxItems; EditValue is the selected item's value.</summary>
    public partial class ImageComboBoxEdit : ComboBoxEdit
    {
        protected override RepositoryItemButtonEdit CreateProperties()
        {
            return new RepositoryItemImageComboBox();
        }

        public new RepositoryItemImageComboBox Properties
        {
            get { return (RepositoryItemImageComboBox)base.Properties; }
        }

        public new object SelectedItem
        {
            get
            {
                int index = SelectedIndex;
                return index >= 0 && index < Properties.Items.Count ? Properties.Items[index] : null;
            }
            set { SelectedIndex = Properties.Items.IndexOf(value as ImageComboBoxItem); }
        }

        public new int SelectedIndex
        {
            get { return m_imageIndex; }
            set
            {
                int index = value >= 0 && value < Properties.Items.Count ? value : -1;
                bool changed = index != m_imageIndex;
                m_imageIndex = index;
                Text = m_imageIndex < 0 ? string.Empty : Properties.Items[m_imageIndex].Description;
                // As the editor: the selection events come only of a change of the index.
                if (changed)
                    OnImageSelectedChanged();
            }
        }

        private int m_imageIndex = -1;

        protected override System.Collections.IList ListItems
        {
            get { return Properties.Items; }
        }

        protected override int ChosenIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        public new object EditValue
        {
            get { return m_imageIndex < 0 ? null : Properties.Items[m_imageIndex].Value; }
            set { SelectedIndex = Properties.Items.FindIndex(i => Equals(i.Value, value)); }
        }

        public new event EventHandler SelectedIndexChanged;
        public new event EventHandler SelectedValueChanged;

        private void OnImageSelectedChanged()
        {
            if (SelectedIndexChanged != null)
                SelectedIndexChanged(this, EventArgs.Empty);
            if (SelectedValueChanged != null)
                SelectedValueChanged(this, EventArgs.Empty);
            Properties.RaiseSelected(this);
        }
    }

    /// <summary>A numeric up-down; Value is a decimal within Properties' MinValue and MaxValue.</summary>
    public partial class SpinEdit : TextEdit
    {
        private decimal m_value;

        public new RepositoryItemSpinEdit Properties { get; } = new RepositoryItemSpinEdit();

        public decimal Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                Text = value.ToString();
            }
        }

        public new object EditValue
        {
            get { return m_value; }
            set { Value = Convert.ToDecimal(value); }
        }

        /// <summary> Typed text that is a number becomes the value, kept within MinValue and MaxValue. </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            decimal typed;
            if (decimal.TryParse(Text, out typed))
                m_value = Math.Max(Properties.MinValue, Math.Min(Properties.MaxValue, typed));
            base.OnTextChanged(e);
        }

        /// <summary> On leaving, the text shows the value, as a numeric up-down's does. </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            Value = m_value;
            base.OnLostFocus(e);
        }
    }

    /// <summary>A colour picker shown as a text box; Color is the chosen colour.</summary>
    public partial class ColorEdit : ButtonEdit
    {
        private Color m_color;

        protected override RepositoryItemButtonEdit CreateProperties()
        {
            return new RepositoryItemColorEdit();
        }

        public new RepositoryItemColorEdit Properties
        {
            get { return (RepositoryItemColorEdit)base.Properties; }
        }

        public Color Color
        {
            get { return m_color; }
            set
            {
                bool changed = m_color != value;
                m_color = value;
                Text = value.Name;
                if (changed)
                    ColorChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary> Raised when Color takes another value. </summary>
        public event EventHandler ColorChanged;

        public new object EditValue
        {
            get { return m_color; }
            set { Color = value is Color ? (Color)value : Color.Empty; }
        }

    }

    /// <summary>A captioned group box.</summary>
    public partial class GroupControl : GroupBox
    {
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public bool ShowCaption { get; set; } = true;

        /// <summary> Its controls are laid out once it is created, as the group control does (Mono's group box leaves a control docked while its layout was suspended where it was put). </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            PerformLayout();
        }
    }

    /// <summary>Shares appearance settings between editors; here it only holds them.</summary>
    public partial class StyleController : Component, ISupportInitialize
    {
        public StyleController()
        {
        }

        public StyleController(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BorderStyles BorderStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

/*
 * A composite control that places a borderless multi-line memo editor over a drop-down combo, so
 * users can type multi-line text or pick a listed item. Text and selection stay in sync both ways.
 * Typing moves the combo selection to the index found for the text. Picking an item copies its
 * text into the memo. Size and font changes re-run the layout, which keeps the combo's button
 * uncovered and grows its item height with spare control height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using Autodesk.DataManagement.Client.Framework.Forms;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS
{
   public class MultilinedComboBox : DevExpress.XtraEditors.XtraUserControl
   {
      [DllImport("user32.dll", SetLastError = true)]
      static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, IntPtr windowTitle);

      [DllImport("user32.dll")]
      static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

      [Serializable]
      internal struct RECT
      {
         public int Left;
         public int Top;
         public int Right;
         public int Bottom;
      }

      /// <summary>
      /// Width subtracted from the combo to size the memo, e.g. a 200-wide control gives a 177-wide
      /// memo that leaves the button area uncovered.
      /// </summary>
      public const int COMBOBOXEDIT_BTN = 23;

      private System.ComponentModel.IContainer components;
      private ComboBoxEdit m_comboBox;
      private MemoEdit m_textBox;
      /// <summary>
      /// -1 means the combo's own item height has not been captured yet.
      /// </summary>
      private int m_baseDropDownItemHeight = -1;

      public MultilinedComboBox()
      {
         InitializeComponent();

         ResizeInnerControls();
      }

      [Browsable(false)]
      public DevExpress.XtraEditors.Controls.ComboBoxItemCollection Items
      {
         get
         {
            return m_comboBox.Properties.Items;
         }
      }

      [Browsable(false)]
      public int SelectedIndex
      {
         get
         {
            return m_comboBox.SelectedIndex;
         }
         set
         {
            m_comboBox.SelectedIndex = value;
         }
      }

      public event EventHandler SelectedIndexChanged;
      /// <summary>
      /// Raised after the memo's text changes, once the combo selection has been re-synced.
      /// </summary>
      public event EventHandler TextChanged;

      #region Public Package Variables
      /// <summary>
      /// The setter also runs the memo's TextChanged handler when the text differs, so the
      /// selection and event follow as for typed text.
      /// </summary>
      public string Text
      {
         get
         {
            return m_textBox.Text;
         }
         set
         {
            m_textBox.Text = value;
            UpdateSelectedIndex(value);
         }
      }
      #endregion

      private void ResizeInnerControls()
      {
         m_comboBox.Location = new Point(0, 0);
         m_comboBox.Width = this.Width;
         // Spare height is added to the original drop-down item height, e.g. 60 high with a 20-high combo
         // adds 40. It is kept only when the result is positive.
         if (m_baseDropDownItemHeight < 0)
         {
            // Captured once, so later resizes start from the original height instead of
            // compounding earlier additions.
            m_baseDropDownItemHeight = m_comboBox.Properties.DropDownItemHeight;
         }
         int height = Height - m_comboBox.Height;
         int iDropDownItemHeight = m_baseDropDownItemHeight + height;
         if (iDropDownItemHeight > 0)
         {
            m_comboBox.Properties.DropDownItemHeight = iDropDownItemHeight;
         }

         int width = m_comboBox.Width - COMBOBOXEDIT_BTN;
         m_textBox.Size = new Size(width, m_textBox.Height);
      }

      private void UpdateSelectedIndex(string text)
      {
         // The handler is detached while the index is set, so a match does not copy item text back
         // over what was typed or move focus.
         m_comboBox.SelectedIndexChanged -= m_comboBox_SelectedIndexChanged;
         m_comboBox.SelectedIndex = FrameworkUtils.FindStringIndex(m_comboBox, text);
         m_comboBox.SelectedIndexChanged += m_comboBox_SelectedIndexChanged;
      }

      private void m_textBox_TextChanged(object sender, System.EventArgs e)
      {
         UpdateSelectedIndex(m_textBox.Text);
         if (TextChanged != null)
         {
            TextChanged(this, e);
         }
      }

      private void m_comboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Nothing is selected, so the memo keeps its text and no selection event is raised.
         if (m_comboBox.SelectedIndex < 0)
         {
            return;
         }

         // Assigning the text re-enters m_textBox_TextChanged, which re-syncs the index with this
         // handler detached and raises TextChanged.
         m_textBox.Text = m_comboBox.Properties.Items[m_comboBox.SelectedIndex].ToString();
         m_textBox.Focus();
         // Selecting all lets the next keystroke replace the picked text.
         m_textBox.SelectAll();
         m_textBox.ScrollToCaret();

         if (SelectedIndexChanged != null)
         {
            // The inner combo is passed as sender, not this control.
            SelectedIndexChanged(sender, e);
         }
      }

      private void m_comboBox_DrawItem(object sender, ListBoxDrawItemEventArgs e)
      {
         if (e.Index < 0)
         {
            return;
         }

         string itemtext = m_comboBox.Properties.Items[e.Index].ToString();

         if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
         {
            e.Graphics.FillRectangle(new SolidBrush(SkinUtils.ThemeState.HighlightColor), e.Bounds);
            return;
         }
         e.Graphics.FillRectangle(new SolidBrush(SkinUtils.ThemeState.WindowColor), e.Bounds);
      }

      private void m_comboBox_MeasureItem(object sender, MeasureItemEventArgs e)
      {
         // The height of one line of text in the combo font sets each item's height.
         SizeF size = e.Graphics.MeasureString("M", this.m_comboBox.Font);
         e.ItemHeight = (int)size.Height;
      }

      private void m_comboBox_DropDown(object sender, System.EventArgs e)
      {
         // With nothing to pick, focus returns to the memo for typing.
         if (m_comboBox.Properties.Items.Count == 0)
         {
            m_textBox.Focus();
         }
      }

      private void MultilinedComboBox_SizeChanged(object sender, System.EventArgs e)
      {
         ResizeInnerControls();
      }

      private void MultilinedComboBox_FontChanged(object sender, System.EventArgs e)
      {
         ResizeInnerControls();
      }

      protected override void Dispose( bool disposing )
      {
         if( disposing && components != null )
            components.Dispose();
         base.Dispose( disposing );
      }

      /// <summary>
      /// The combo's text editor is disabled and its TabStop is off, so all typing goes through the
      /// memo. Adding the memo first places it in front of the combo.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultilinedComboBox));
         this.m_comboBox = new DevExpress.XtraEditors.ComboBoxEdit();
         this.m_textBox = new DevExpress.XtraEditors.MemoEdit();
         ((System.ComponentModel.ISupportInitialize)(this.m_comboBox.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_textBox.Properties)).BeginInit();
         this.SuspendLayout();
         // 
         // m_comboBox
         // 
         resources.ApplyResources(this.m_comboBox, "m_comboBox");
         this.m_comboBox.Name = "m_comboBox";
         this.m_comboBox.Properties.AutoHeight = ((bool)(resources.GetObject("m_comboBox.Properties.AutoHeight")));
         this.m_comboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_comboBox.Properties.Buttons"))))});
         this.m_comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
         this.m_comboBox.Properties.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.m_comboBox_MeasureItem);
         this.m_comboBox.TabStop = false;
         this.m_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_comboBox_SelectedIndexChanged);
         this.m_comboBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.m_comboBox_DrawItem);
         this.m_comboBox.Popup += new System.EventHandler(this.m_comboBox_DropDown);			
         // 
         // m_textBox
         // 
         resources.ApplyResources(this.m_textBox, "m_textBox");
         this.m_textBox.Name = "m_textBox";
         this.m_textBox.Properties.AcceptsReturn = true;
         this.m_textBox.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
         this.m_textBox.Properties.ScrollBars = ScrollBars.None;
         this.m_textBox.TextChanged += new System.EventHandler(this.m_textBox_TextChanged);
         // 
         // MultilinedComboBox
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.m_textBox);
         this.Controls.Add(this.m_comboBox);
         this.Name = "MultilinedComboBox";
         this.FontChanged += new System.EventHandler(this.MultilinedComboBox_FontChanged);
         this.SizeChanged += new System.EventHandler(this.MultilinedComboBox_SizeChanged);
         ((System.ComponentModel.ISupportInitialize)(this.m_comboBox.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_textBox.Properties)).EndInit();
         this.ResumeLayout(false);
      }
   }
}

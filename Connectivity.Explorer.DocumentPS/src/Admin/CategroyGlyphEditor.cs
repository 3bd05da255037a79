using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	/// <summary>
	/// The editor displays a popup windows containing a table layout panel with image buttons.
	/// Clicking an image button sets that image as the editor's image.
	/// </summary>

	public class CategroyGlyphEditor : PopupContainerEdit
	{
		private List<SimpleButton> m_buttonList = new List<SimpleButton>();
		private Dictionary<Color, SimpleButton> m_colorMap = new Dictionary<Color, SimpleButton>();
		private SimpleButton m_focusedButton;
		private bool m_colorChanged;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public CategroyGlyphEditor()
			: base() {
			Init();
		}

		/// <summary>
		/// Class constructor.
		/// </summary>
		static CategroyGlyphEditor()
		{
			RepositoryItemCategroyGlyphEditor.RegisterCategroyGlyphEditor();
		}

        public override void ShowPopup()
        {
            base.ShowPopup();
            if (m_focusedButton != null)
                m_focusedButton.Focus();
        }

		/// <summary>
		/// Returns repository item associated with this editor.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public new RepositoryItemCategroyGlyphEditor Properties {
			get {
				return base.Properties as RepositoryItemCategroyGlyphEditor;
			}
		}

		/// <summary>
		/// Overridden.
		/// </summary>
		public override string EditorTypeName {
			get { return RepositoryItemCategroyGlyphEditor.ControlName; }
		}

		/// <summary>
		/// Returns the color of the selected image button.
		/// </summary>
		public Color Color {
			get {
				if (m_focusedButton != null)
					return (Color)m_focusedButton.Tag;
				return Color.Empty;
			}
		}

		/// <summary>
		/// Returns true if the color wsa changed.
		/// </summary>
		public bool ColorChanged {
			get {
				return m_colorChanged;
			}
		}

		/// <summary>
		/// Initializes the editor.
		/// </summary>
		private void Init() {
			PopupContainerControl popupControl = new PopupContainerControl() { Name = "GlyphContainer", Size = new Size(100, 100) };
			Properties.PopupFormWidth = 100;
			Properties.PopupSizeable = false;
			Properties.ShowPopupCloseButton = false;
			Properties.PopupControl = popupControl;
		}

		/// <summary>
		/// Create table layout panel and the add the image buttons to it at one per cell.
		/// </summary>
		private void CreateTableLayoutPanelAndInsertButtons() {
			TableLayoutPanel tlp = new TableLayoutPanel();
			Properties.PopupControl.Controls.Add(tlp);
			tlp.Dock = DockStyle.Fill;
			// One spare row is always added, so 10 buttons give 3 rows, 2 of them used, and 12
			// buttons give 3 rows, all used.
			tlp.RowCount = (m_buttonList.Count / 5) + 1;
			tlp.ColumnCount = 5;

			// Size the container just large enough for the number of images.

			if (m_buttonList.Count > 0) {
				Size iconSize = m_buttonList[0].Size;
				// Each cell gets one extra pixel per side; with 16x16 buttons, 5 columns and 3
				// rows this gives a 85x51 popup.
				Size containerSize = new Size(tlp.ColumnCount * (iconSize.Width + 1), tlp.RowCount * (iconSize.Height + 1));
				Properties.PopupFormMinSize = containerSize;
				Properties.PopupFormSize = containerSize;
			}

			// Insert buttons into table layout panel.

			int x = 0, y = 0;

			foreach (SimpleButton b in m_buttonList) {
				tlp.Controls.Add(b, x, y);
				b.Dock = DockStyle.Fill;
				b.Margin = new Padding(0);
				x++;

				// Wraps after the fifth column so placement matches ColumnCount = 5.
				if (x > 4) {
					y++;
					x = 0;
				}
			}
		}

		/// <summary>
		/// Create numButtons image buttons.
		/// </summary>
		/// <param name="numButtons">Number of image buttons to create.</param>
		private void CreateButtons(int numButtons) {
			// Use ultra flat look and feel.

			CategoryGlyphButtonLookAndFeelHelper.SetUltraFlatPainter();

			// Create image buttons.
			for (int n = 0; n < numButtons; n++) {
				CategoryGlyphButton b = new CategoryGlyphButton();

				// Button 11 (index 10) is the fallback focus target, so ShowPopup and the MouseUp
				// handler always have a button to focus once ten or fewer colours were not passed;
				// with fewer than eleven buttons and no Populate call, m_focusedButton stays null.
				if (m_focusedButton == null && n == 10)
					m_focusedButton = b;

				b.Click += new EventHandler(categoryGlyphButton_Click);
				b.MouseUp += new MouseEventHandler(m_categroyGlyphButton_MouseUp);
				m_buttonList.Add(b);
			}

			// Restore look and feel.

			CategoryGlyphButtonLookAndFeelHelper.RestoreUltraFlatPainter();
		}

		/// <summary>
		/// Sets the images for the buttons.
		/// </summary>
		/// <param name="images">Collection of images.</param>
		/// <param name="colors">Color array.</param>
		public void SetButtonImages(ImageList.ImageCollection images, Color[] colors) {
			// Buttons and the layout are built only on the first call; later calls with more
			// colours reuse the existing buttons, and extra colours get no button.
			if (m_buttonList.Count == 0) {
				CreateButtons(colors.Length);
				CreateTableLayoutPanelAndInsertButtons();
			}

			// Rebuilt on every call so colours from a previous call no longer map to buttons.
			// Duplicate colours in one array make Add throw.
			m_colorMap.Clear();

			for (int n = 0; n < m_buttonList.Count; n++) {
				// Images and colours are matched by index; buttons past the end of either array
				// keep their earlier image or tag.
				if (n < images.Count)
					m_buttonList[n].Image = images[n];

				if (n < colors.Length) {
					m_buttonList[n].Tag = colors[n];
					m_colorMap.Add(colors[n], m_buttonList[n]);
				}
			}
		}

		/// <summary>
		/// Populates the the color picker.
		/// </summary>
		/// <param name="index">Index of button to select.</param>
		public void Populate(int index) {
			// Throws if index is outside the created buttons. ColorChanged is not set, so loading
			// a stored value does not count as a change.
			m_focusedButton = m_buttonList[index];
			EditValue = new ImageValue(string.Empty, m_focusedButton.Image);
		}

		/// <summary>
		/// Populates the color picker.
		/// </summary>
		/// <param name="color">Color of matching button.</param>
		public void Populate(Color color) {
			// An unknown colour leaves the current selection and EditValue unchanged.
			if (m_colorMap.ContainsKey(color)) {
				m_focusedButton = m_colorMap[color];
				EditValue = new ImageValue(string.Empty, m_focusedButton.Image);
			}
		}

        /// <summary>
        /// Handles the MouseUp event of a category glyph button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        void m_categroyGlyphButton_MouseUp(object sender, MouseEventArgs e)
        {
            // A release outside the button cancels the click, so focus goes back to the current
            // selection rather than staying on the pressed button.
            if (m_focusedButton != null && !(sender as SimpleButton).ClientRectangle.Contains(e.Location))
                m_focusedButton.Focus();
        }

		/// <summary>
		/// Handles the Click event of the categoryGlyphButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		void categoryGlyphButton_Click(object sender, EventArgs e) {
			ClosePopup();
			// Selection and change flag are set only by a click, never reset here.
			m_focusedButton = sender as SimpleButton;
			EditValue = new ImageValue(string.Empty, m_focusedButton.Image);
			m_colorChanged = true;
		}
	}

	/// <summary>
	/// Repository item class for the Glyph Editor.
	/// </summary>
	[UserRepositoryItem("RegisterCategroyGlyphEditor")]
	public class RepositoryItemCategroyGlyphEditor : RepositoryItemPopupContainerEdit
	{
		/// <summary>
		/// Name for this control class.
		/// </summary>
		public const string ControlName = "CategroyGlyphEditor";

		private int m_iconWidth;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public RepositoryItemCategroyGlyphEditor()
			: base() {
			IconWidth = 16;
		}

		static RepositoryItemCategroyGlyphEditor()
		{
			// Runs before the first repository item is created so the editor class is registered
			// in the DevExpress registry; the editor's static constructor makes the same call.
			RegisterCategroyGlyphEditor();
		}

		/// <summary>
		/// Returns or sets width of the image in the glyph editor.
		/// </summary>
		[System.ComponentModel.DefaultValue(16)]
		public int IconWidth {
			get { return m_iconWidth; }
			set {	m_iconWidth = value; }
		}

		/// <summary>
		/// Returns type name for the custom control.
		/// </summary>
		public override string EditorTypeName {
			get { return ControlName; }
		}

		/// <summary>
		/// Registers the CategroyGlyphEditor control with the control registrar utility methods as an editor that can be attached to a column.
		/// </summary>
		public static void RegisterCategroyGlyphEditor() {
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(RepositoryItemCategroyGlyphEditor.ControlName, typeof(CategroyGlyphEditor),
				typeof(RepositoryItemCategroyGlyphEditor), typeof(CategoryGlyphEditViewInfo), new CategoryGlyphEditPainter(), true));
		}
	}

	/// <summary>
	/// ViewInfo class for the Category Glyph editor.
	/// </summary>
	public class CategoryGlyphEditViewInfo : ButtonEditViewInfo
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="item">Repository item.</param>
		public CategoryGlyphEditViewInfo(RepositoryItem item)
			: base(item) {
			AllowDrawFocusRect = false;
		}

		/// <summary>
		/// Calculate the client size.
		/// </summary>
		/// <param name="g">Graphic object for this draw event.</param>
		/// <returns>Updated client size.</returns>
		protected override Size CalcClientSize(Graphics g) {
			Size size = base.CalcClientSize(g);
			// Widens the editor by the icon slot (IconWidth plus 4 pixels of padding), which must
			// match the width removed from the text area in CalcContentRect and painted in
			// DrawButtons.
			size.Width += 4 + (Item as RepositoryItemCategroyGlyphEditor).IconWidth;
			return size;
		}

		/// <summary>
		/// Overridden.
		/// </summary>
		/// <param name="bounds">Bounds for this editor.</param>
		protected override void CalcContentRect(Rectangle bounds) {
			base.CalcContentRect(bounds);
			Rectangle r = fMaskBoxRect;
			r.Width -= 4 + (Item as RepositoryItemCategroyGlyphEditor).IconWidth;
			// Shifts the text right past the icon slot, e.g. 20 pixels for the default 16-pixel
			// icon.
			r.X += 4 + (Item as RepositoryItemCategroyGlyphEditor).IconWidth;
			fMaskBoxRect = r;
		}
	}

	/// <summary>
	/// Painter for the Category Glyph editor.
	/// </summary>
	public class CategoryGlyphEditPainter : ButtonEditPainter
	{
		/// <summary>
		/// Draws the buttons for this editor.
		/// </summary>
		/// <param name="info">The arguments to be used in the draw call.</param>
		protected override void DrawButtons(ControlGraphicsInfoArgs info) {
			CategoryGlyphEditViewInfo v = info.ViewInfo as CategoryGlyphEditViewInfo;
			Rectangle r = info.Bounds;
			r.Width = 4 + (v.Item as RepositoryItemCategroyGlyphEditor).IconWidth;
			info.Cache.FillRectangle(info.ViewInfo.PaintAppearance.BackColor, r);

			// Only ImageValue edit values are drawn; any other value leaves the filled background
			// only.
			if (v.EditValue is ImageValue) {
				Image im = (v.EditValue as ImageValue).Image;
				// The image is centred in the slot, then moved right by half the editor width less
				// 16; in a 120-pixel editor with a 16-pixel image in a 20-pixel slot, X is r.X + 2
				// + 60 - 16 = r.X + 46.
				info.Cache.Paint.DrawImage(info.Graphics, im, new Point(r.X + ((r.Width - im.Width) / 2) + (info.Bounds.Width / 2) - 16, r.Y + ((r.Height - im.Height) / 2)));
			}

			base.DrawButtons(info);
		}
	}

	/// <summary>
	/// Image value class for the category glyph editor.
	/// </summary>
	public class ImageValue
	{
		private Image m_image;
		private string m_text;

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="text">Image text.</param>
		/// <param name="image">Image object.</param>
		public ImageValue(string text, Image image) {
			Image = image;
			Text = text;
		}

		/// <summary>
		/// Accessor to get or set the image.
		/// </summary>
		public Image Image {
			get {
				return m_image;
			}
			set {
				m_image = value;
			}
		}

		/// <summary>
		/// Accessor to get or set the text.
		/// </summary>
		public string Text {
			get {
				return m_text;
			}
			set {
				m_text = value;
			}
		}

		/// <summary>
		/// Overridden.
		/// </summary>
		/// <returns>Returns the image text.</returns>
		public override string ToString() {
			return Text;
		}
	}
}

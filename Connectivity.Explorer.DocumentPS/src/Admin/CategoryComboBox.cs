/*
 * A DevExpress image combo box that lists category entries of three kinds: plain strings, class
 * headers and categories of a class. Each entry is an ICategoryItem stored in the Value of an
 * ImageComboBoxItem. The public interface methods check their arguments for null and pass them to
 * private underscore helpers, which either add items or search them by walking GetCategoryItems
 * with a running index. Drawing is customized in two places: dropdown rows for categories of a
 * class get an indented icon and a bold font for DefaultCategory, and the closed editor paints its
 * own background for string and class items. A tooltip shows the selected text only when it is
 * wider than the control, and dropdown, close, selection change and mouse leave all hide it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

using Connectivity.ClientShared.Doc.Presentation.API.Utils;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Common;
using Connectivity.Request.Document;
using Connectivity.Request.Foundation;
using Connectivity.Request.Foundation.Shared;
using Connectivity.Request.Runtime;
using SkinUtils = Autodesk.DataManagement.Client.Framework.Forms.SkinUtils;

namespace Connectivity.Explorer.DocumentPS.Admin
{
	public class CategoryComboBox: ImageComboBoxEdit, ICategoryComboBox, ICategoryComboBox_Const
	{
		/// <summary>
		/// Static, so one value is shared by every instance. It is passed as the indent when
		/// measuring whether the selected text overflows the control.
		/// </summary>
		public static int m_categoryIndent;

		ToolTip m_toolTip = new System.Windows.Forms.ToolTip();
		/// <summary>
		/// Stops ShowToolTip from measuring and showing again while the tooltip is up. Only
		/// HideToolTip clears it.
		/// </summary>
		bool m_bToolTipShown = false;

		#region Additional paint options

		/// <summary>
		/// Use this property in custom controls to change the color 
		/// displayed for the current selection in the text box.
		/// </summary>
		protected virtual Color SelectedBackColor { get { return Color.White; } }
		/// <summary>
		/// Overridden by ThemedCategoryComboBox to use theme colors. These two colors are read only
		/// by RaisePaintEvent.
		/// </summary>
		protected virtual Color SelectedForeColor { get { return Color.Black; } }

		#endregion Additional paint options

		public CategoryComboBox()
		{
			InitializeComponent();

			Width = 170;
			Properties.DropDownRows = 25;
			DrawItem += new ListBoxDrawItemEventHandler(CategoryComboBox_DrawItem);
			MouseHover += new EventHandler(CategoryComboBox_MouseHover);
			MouseLeave += new EventHandler(CategoryComboBox_MouseLeave);
			SelectedIndexChanged += new EventHandler(CategoryComboBox_SelectedIndexChanged);
			// Opening or closing the dropdown hides the tooltip, so the tooltip does not stay over
			// the list.
			this.Popup += new EventHandler(CategoryComboBox_DropDown);
			this.Closed += new ClosedEventHandler(CategoryComboBox_DropDownClosed);
		}

		#region Event Handlers

		void CategoryComboBox_DrawItem(object sender, ListBoxDrawItemEventArgs e)
		{
			// Value should be equal to null for design time components
			// In that case item displaying will miss an exception.
			if (DesignMode || e.Index < 0)
				return;

			var info = e.Item as ImageComboBoxItem;
			if (info != null)
			{
				// A category of a class is drawn 15 pixels in from the row's left edge, which
				// indents it under its class header, and its text starts 4 pixels after the image.
				int imageOffset = 15;
				int imageTextSpacing = 4;
				int itemTextOffset = 2; // For categories without images.

				var categoryItem = info.Value as CategoryOfClassItem;
				if (categoryItem != null)
				{
					CustomDrawItemBackground(e);

					// Uses the icon index assigned in AddCategoryItem and centres the image
					// vertically. For example, with 20-pixel bounds and a 16-pixel image, (20 -
					// 16) / 2 puts the image 2 pixels below the top.
					Image image = CategoryImageList.Instance().Images[info.ImageIndex];
					Rectangle imageLocation = new Rectangle(e.Bounds.X + imageOffset, 
															e.Bounds.Y + (e.Bounds.Height - image.Height) / 2,
															image.Width, image.Height);
					e.Cache.DrawImage(image, imageLocation);
					
					Font font = e.Appearance.Font;
					// The default category is matched by ID, not by reference, and is drawn in
					// bold. When DefaultCategory is null, no row is bold.
					if (DefaultCategory != null && DefaultCategory.ID == categoryItem.Category.ID)
					{
						font = new Font(font, font.Style | FontStyle.Bold);
					}
					// The text starts at imageLocation.Right + 4. With bounds at X = 0 and a
					// 16-pixel image, that is 0 + 15 + 16 + 4 = 35.
					Rectangle textLocation = new Rectangle(imageLocation.Right + imageTextSpacing, imageLocation.Y, e.Bounds.Width - imageLocation.Width, e.Bounds.Height);
					e.Cache.DrawString(info.Description, font, e.Cache.GetSolidBrush(e.Appearance.ForeColor), textLocation);
				}
				else
				{
					// String items, class headers and plain category items are drawn 2 pixels in,
					// with the appearance's own font and no image.
					CustomDrawItemBackground(e);

					Rectangle locationOfDescription = new Rectangle
						(e.Bounds.X + itemTextOffset, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
					e.Appearance.DrawString(e.Cache, info.Description, locationOfDescription);
				}
				// Marks the row as handled so the default item drawing does not paint over it.
				e.Handled = true;
			}
		}

		void CategoryComboBox_DropDownClosed(object sender, EventArgs e)
		{
			HideToolTip();
		}

		void CategoryComboBox_DropDown(object sender, EventArgs e)
		{
			HideToolTip();
		}

		void CategoryComboBox_MouseHover(object sender, EventArgs e)
		{
			// Cursor.Position is in screen coordinates, so it is converted to show the tooltip at
			// the cursor relative to this control.
			Point p = this.PointToClient(Cursor.Position);
			ShowToolTip(p);
		}

		void CategoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			HideToolTip();
		}

		void CategoryComboBox_MouseLeave(object sender, EventArgs e)
		{
			HideToolTip();
		}

		void ShowToolTip(Point p)
		{
			if (!m_bToolTipShown)
			{
				string strDisplayString = GetItemDescription(SelectedItem);
				strDisplayString = strDisplayString.Trim();

				using (Graphics graphics = Graphics.FromHwnd(Handle))
				{
					// Shows the tooltip only when the measured width plus the indent is larger
					// than the display rectangle, that is, when the text would be clipped.
					// Otherwise the flag stays false, and the next hover measures again.
					if (FrameworkUtils.MeasureDisplayStringWidth
						(graphics, strDisplayString, this.Font, m_categoryIndent) > 
						this.DisplayRectangle.Width)
					{
						m_toolTip.Show(strDisplayString, this, p);
						m_bToolTipShown = true;
					}
				}
			}
		}

		void HideToolTip()
		{
			m_toolTip.Hide(this);
			m_bToolTipShown = false;
		}

		/// <summary>
		/// Hook for the item background. The base version fills the bounds with the appearance's
		/// back color, and ThemedCategoryComboBox replaces it.
		/// </summary>
		protected virtual void CustomDrawItemBackground(ListBoxDrawItemEventArgs e)
		{
			e.Appearance.FillRectangle(e.Cache, e.Bounds);
		} 

		#endregion Event Handlers


		// Needed to override the BaseEdit.OnPaint method because we only have a custom implementation of Doc Category items.
		protected override void RaisePaintEvent(GraphicsCache cache, PaintEventArgs e)
		{
			// Only Doc Categories should have a custom background like this.
			// The default classes should follow the default drawing code.
			System.Diagnostics.Debug.Assert(EditValue != null);
			if (EditValue is StringCategoryItem || EditValue is EntityClassCategoryItem)
			{
				// The border inset is 0 with no border, 2 for Flat, HotFlat and Style3D, and 1 for
				// any other style.
				int borderEdge = 1;
				if (BorderStyle == BorderStyles.NoBorder)
					borderEdge = 0;
				else if (
					BorderStyle == BorderStyles.Flat ||
					BorderStyle == BorderStyles.HotFlat ||
					BorderStyle == BorderStyles.Style3D)
					borderEdge = 2;

				int textLeft = 4; // Left border of the text within the combobox.
				int dropDownButtonWidth = 14; // Space reserved for the pull-down button.
				// Height 20 and a 13-pixel font give (20 - 13) / 2 = 3.
				int verticalCenter = (Height - Font.Height) / 2; // Adjustment for the vertical center.
				// With Width 170, Height 20 and borderEdge 2, the fill starts at (2, 2) and is 170
				// - 14 - 4 - 1 = 151 wide and 16 high. The text starts at x = 6 and is 147 wide.
				// The base paint runs afterwards for every value.
				cache.FillRectangle(SelectedBackColor, 
					new Rectangle(borderEdge, borderEdge, this.Width - dropDownButtonWidth - 2 * borderEdge - 1, this.Height - 2 * borderEdge));
				cache.DrawString(EditValue.ToString(), Font, new SolidBrush(SelectedForeColor),
					new Rectangle(textLeft + borderEdge, verticalCenter, this.Width - dropDownButtonWidth - 2 * borderEdge - 1 - textLeft, this.Height - 2 * borderEdge));
			}

			// Recover.
			base.RaisePaintEvent(cache, e);
		}

		#region ICategoryComboBox implementation

		/// <summary>
		/// Returns the position that Properties.Items.Add gave the new item.
		/// </summary>
		public int AddStringCategoryItem(string strItem)
		{
			if (strItem == null)
				throw new ArgumentNullException("strItem");

			return AddStringItem_(strItem);
		}

		/// <summary>
		/// Adds the class header, then one CategoryOfClassItem for each category, in that order.
		/// </summary>
		public void AddClassWithChildCategories(EntityClass categoryClass, IEnumerable<EntityCategory> categories)
		{
			if (categoryClass == null)
				throw new ArgumentNullException("categoryClass");

			if (categories == null)
				throw new ArgumentNullException("categories");

			AddClassWithChildCategories_(categoryClass, categories);
		}

		public void AddCategories(IEnumerable<EntityCategory> categories)
		{
			if (categories == null)
				throw new ArgumentNullException("categories");

			AddCategories_(categories);
		}

		public int GetCategoryIndex(EntityCategory category)
		{
			if (category == null)
				throw new ArgumentNullException("category");

			return GetCategoryIndex_(category);
		}

		public int GetCategoryClassIndex(EntityClass categoryClass)
		{
			if (categoryClass == null)
				throw new ArgumentNullException("categoryClass");

			return GetCategoryClassIndex_(categoryClass);
		}

		public int GetStringCategoryItemIndex(string strItem)
		{
			if (strItem == null)
				throw new ArgumentNullException("strItem");

			return GetStringCategoryItemIndex_(strItem);
		}

		/// <summary>
		/// Returns the index found and also sets SelectedIndex to it. When nothing matches, that
		/// index is -1.
		/// </summary>
		public int SelectCategory(EntityCategory category)
		{
			if (category == null)
				throw new ArgumentNullException("category");

			return SelectCategory_(category);
		}

		public int SelectCategoryClass(EntityClass categoryClass)
		{
			if (categoryClass == null)
				throw new ArgumentNullException("categoryClass");

			return SelectCategoryClass_(categoryClass);
		}

		public int SelectStringCategoryItem(string strItem)
		{
			if (strItem == null)
				throw new ArgumentNullException("strItem");

			return SelectStringCategoryItem_(strItem);
		}

		public EntityCategory SelectedCategory
		{
			get
			{
				if (SelectedCategoryItem == null)
					return null;
				else
					return SelectedCategoryItem.Category;
			}
		}

		public EntityCategory DefaultCategory
		{
			get;
			set;
		}
		

		public EntityClass SelectedCategoryClass
		{
			get
			{
				if (SelectedCategoryItem == null)
					return null;
				else
					return SelectedCategoryItem.EntityClass;
			}
		}

		public string SelectedStringCategoryItem
		{
			get
			{
				// Returns null unless the selected entry is a StringCategoryItem.
				if (!(SelectedCategoryItem is StringCategoryItem))
					return null;
				else
					return SelectedCategoryItem.GetDisplayString();
			}
		}

		private ICategoryItem SelectedCategoryItem
		{
			get
			{
				// SelectedItem is null when nothing is selected.
				var info = (ImageComboBoxItem)SelectedItem;
				if (info == null)
					return null;

				// Returns null when the item's Value is not an ICategoryItem.
				return info.Value as ICategoryItem;
			}
		}

		#endregion ICategoryComboBox implementation

		#region Item management

		private int AddStringItem_(string strItem)
		{
			var stringCategoryItem = new StringCategoryItem(strItem);
			return AddCategoryItem(stringCategoryItem);
		}

		private void AddCategories_(IEnumerable<EntityCategory> categories)
		{
			// Select is lazy, so each CategoryItem is created while AddCategoryItems enumerates
			// the sequence.
			var categoryItems = categories.Select(c => new CategoryItem(c));
			AddCategoryItems(categoryItems);
		}

		private void AddClassWithChildCategories_(EntityClass categoryClass, IEnumerable<EntityCategory> categories)
		{
			var categoryClassItem = new EntityClassCategoryItem(categoryClass);
			// A one-element array lets the header be concatenated ahead of the categories, so the
			// header always comes before its children in the list.
			var categoryClassItemArray = new EntityClassCategoryItem[] { categoryClassItem };
			IEnumerable<ICategoryItem> categoryItems = categories.Select(c => new CategoryOfClassItem(c, categoryClass));
			var allCategoryItems = categoryClassItemArray.Concat(categoryItems);

			AddCategoryItems(allCategoryItems);
		}

		private int SelectCategory_(EntityCategory category)
		{
			// The assignment expression returns the index that was assigned, including -1.
			return (SelectedIndex = GetCategoryIndex_(category));
		}

		private int SelectCategoryClass_(EntityClass categoryClass)
		{
			return (SelectedIndex = GetCategoryClassIndex_(categoryClass));
		}

		private int SelectStringCategoryItem_(string strItem)
		{
			return (SelectedIndex = GetStringCategoryItemIndex_(strItem));
		}

		private int GetIndexHelper(Func<ICategoryItem, bool> predicate)
		{
			// The indices come from GetCategoryItems, which skips entries whose Value is not an
			// ICategoryItem. They match SelectedIndex only while every entry in Properties.Items
			// is one.
			// Items without a Category are skipped before the predicate runs, so string items and
			// class headers are never matched here. When several items match, the first wins.
			return FindIndex(item => item != null && item.Category != null && predicate(item));
		}

		private int FindIndex(Func<ICategoryItem, bool> predicate)
		{
			// Index counts only entries whose Value is an ICategoryItem. For items [header, catA,
			// catB], a match on catB returns 2. When nothing matches, FirstOrDefault yields null
			// and the method returns -1.
			var found = GetCategoryItems().Select((Item, Index) => new { Item, Index }).FirstOrDefault(i => predicate(i.Item));
			return found == null ? -1 : found.Index;
		}

		private int GetCategoryIndex_(EntityCategory category)
		{
			// Matches with ==, whereas DrawItem compares by ID.
			return (GetIndexHelper(item => item.Category == category));
		}

		public int GetCategoryClassIndex_(EntityClass categoryClass)
		{
			// Matches only class headers, by type, so a CategoryOfClassItem for the same class is
			// not returned.
			return FindIndex(item => item is EntityClassCategoryItem && item.EntityClass == categoryClass);
		}

		public int GetStringCategoryItemIndex_(string strItem)
		{
			// String == is ordinal, so the match is exact and case-sensitive.
			return FindIndex(item => item is StringCategoryItem && item.GetDisplayString() == strItem);
		}

		private void AddCategoryItems(IEnumerable<ICategoryItem> categoryItems)
		{
			foreach (var item in categoryItems)
			{
				AddCategoryItem(item);
			}

			// The image list is set after each batch. AddStringCategoryItem adds a single item and
			// does not set it.
			Properties.SmallImages = CategoryImageList.Instance().ImageList;
		}

		private int AddCategoryItem(ICategoryItem categoryItem)
		{
			ImageComboBoxItem imageComboBoxItem;
			// ICategoryItem.Category may be null. (Separator made of blanks for DefaultCategory and NoCategory class groups).
			// In this case AddCategoryItem shall include an item without an icon visible.
			if (categoryItem.Category != null)
			{
				// The category's color, as a string, is the key used to look up the icon index in
				// the shared CategoryImageList.
				string categoryRGB = CategoryUtils.GetColorIntValueAsString(categoryItem.Category);
				int iconIndex = CategoryImageList.Instance().GetIndex(categoryRGB);

				imageComboBoxItem = new ImageComboBoxItem(categoryItem, iconIndex);
			}
			else
			{
				// An item created without an image index shows no icon.
				imageComboBoxItem = new ImageComboBoxItem(categoryItem);
			}

			return Properties.Items.Add(imageComboBoxItem);
		}

		private IEnumerable<ICategoryItem> GetCategoryItems()
		{
			// Null entries and entries whose Value is not an ICategoryItem are dropped, which
			// shifts the indices FindIndex reports.
			return Properties.Items
				.Where(i => i != null)
				.Select(i => i)
				.Where(i => i.Value is ICategoryItem)
				.Select(i => i.Value as ICategoryItem);
		}

		#endregion Item management

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Container components are disposed only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#endregion Component Designer generated code
	}

	/// <summary>
	/// Draws the closed editor's fill and text with the current theme's window and browser text
	/// colors.
	/// </summary>
	public class ThemedCategoryComboBox : CategoryComboBox
	{
		protected override Color SelectedBackColor { get { return SkinUtils.ThemeState.WindowColor; } }
		protected override Color SelectedForeColor { get { return SkinUtils.ThemeState.BrowserTextColor; } }

		protected override void CustomDrawItemBackground(DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
		{
			// With the default theme, every row gets the plain appearance fill, as in the base
			// class.
			if (SkinUtils.WinFormsTheme.Instance.IsDefault)
			{
				e.Appearance.FillRectangle(e.Cache, e.Bounds);
				return;
			}

			// With a non-default theme, only the selected row gets a background, taken from the
			// skin's highlighted-item element with image index 1. Other rows get no fill here.
			if (e.State == DrawItemState.Selected)
			{
				var element = CommonSkins.GetSkin(this.LookAndFeel.ActiveLookAndFeel)[CommonSkins.SkinHighlightedItem];
				SkinElementInfo ei = new SkinElementInfo(element, e.Bounds);
				const int ACTIVE_MENU_IMG_INDEX = 1;
				ei.ImageIndex = ACTIVE_MENU_IMG_INDEX;
				ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, ei);
			}
		}
	}

	#region Category Items
	/// <summary>
	/// Category and EntityClass are null unless a subclass overrides them. ToString returns the
	/// display string, which RaisePaintEvent draws through EditValue.ToString() unless a subclass
	/// overrides ToString.
	/// </summary>
	internal abstract class CategoryItemBaseClass : ICategoryItem
	{
		public abstract string GetDisplayString();

		public virtual EntityCategory Category { get { return null; } }

		public virtual EntityClass EntityClass { get { return null; } }

		public override string ToString()
		{
			return GetDisplayString();
		}
	}
	#endregion Category Items
}

using System;
using System.Collections.Generic;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using static Connectivity.Explorer.Framework.GridState;
using Connectivity.Services.Document;
using DevExpress.XtraEditors.Repository;

namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// Custom PropertyProvider to add pin column
	/// </summary>
	public class ItemFileAttachmentFormTypePropertyProvider : PinnedFileVersionObjectTypePropertyProvider
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pinnedFiles">Currently pinned Files</param>
		/// <param name="supportPinning">Whether pinning is supported or not</param>
		public ItemFileAttachmentFormTypePropertyProvider(Dictionary<Connectivity.Services.Document.File, bool> pinnedFiles, bool supportPinning)
			: base(pinnedFiles, supportPinning)
		{ }

		/// <summary>
		/// Name of the provider
		/// </summary>
		public string Name
		{
			get
			{
				if (ReadOnly)
					return Resource.IDS_ITEM_ATTACHMENTFORM_READONLY_PROPERTYPROVIDER;
				else
					return Resource.IDS_ITEM_ATTACHMENTFORM_PROPERTYPROVIDER;
			}
		}

		/// <summary>
		/// Gets the persistent grid object state type for the given context
		/// </summary>
		/// <param name="context">The context for which to get the state type</param>
		/// <returns>A state type if the given context is supported or null</returns>
		public override System.Type GetPersistentGridStateType(string context)
		{
			// The context is ignored; every context gets the same editable grid state.
			return typeof(ItemAttachmentFormGridState);
		}
		
	}

	/// <summary>
	/// This Class is to handle the ItemAttachmentForm GridColumns
	/// </summary>
	public class ItemAttachmentFormGridState : BaseGridState
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ItemAttachmentFormGridState()
			: base()
		{
			// In this form both version and pin columns are editable, unlike the read-only view
			// grid.
			ColumnMetaData metaData = new ColumnMetaData();

			// Version Property
			metaData.Editable = true;
			this.ColumnSetupInfo.Add("VersionNumber", metaData);

			// Attached Property
			metaData = new ColumnMetaData();
			metaData.Editable = true;
			// Narrow, caption-less column so that only the pin check box shows.
			metaData.FixedWidth = 20;
			metaData.Caption = null;
			// The key has to match the string tested in CreateUIElement and added in Reset, or the
			// column gets no editor or setup.
			this.ColumnSetupInfo.Add("Pinned{Internal}", metaData);
		}

		/// <summary>
		/// Creates and returns custom column editor
		/// </summary>
		/// <param name="propertyKey">PropertyKey for the column</param>
		/// <returns>Column Editor based on PropertyKey</returns>
		public override object CreateUIElement(string propertyKey)
		{
			if (propertyKey == "VersionNumber")
			{
				RepositoryItemComboBox comboBox = new RepositoryItemComboBox();
				// The version can only be picked from the list, not typed.
				comboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
				return comboBox;
			}
			else if (propertyKey == "Pinned{Internal}")
			{
				return new RepositoryItemCheckEdit();
			}

			return null;
		}
		/// <summary>
		/// Resets the GridColumns to default when the user chooses it from the grid context menu
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// The default layout is rebuilt from scratch and then the default column properties
			// are applied.
			this.Columns.Clear();

			this.Columns.Add("EntityIcon");
			this.Columns.Add("ClientFileName");
			this.Columns.Add("VersionNumber");
			this.Columns.Add("Pinned{Internal}");
			this.Columns.Add("CreateUserName");
			this.Columns.Add("CheckInDate");
			this.Columns.Add("Comment");

			this.SetDefaultColumnProperties();
		}
	}
}

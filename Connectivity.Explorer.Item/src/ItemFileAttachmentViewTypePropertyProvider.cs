using System;
using System.Collections.Generic;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.Document;
using static Connectivity.Explorer.Framework.GridState;
using DevExpress.XtraEditors.Repository;

namespace Connectivity.Explorer.Item
{
	/// <summary>
	/// Custom PropertyProvider to add pin column
	/// </summary>
	public class ItemFileAttachmentViewTypePropertyProvider : PinnedFileVersionObjectTypePropertyProvider
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pinnedFiles">Currently pinned Files</param>
		/// <param name="supportPinning">Whether pinning is supported or not</param>
		public ItemFileAttachmentViewTypePropertyProvider(Dictionary<Connectivity.Services.Document.File, bool> pinnedFiles, bool supportPinning)
			: base(pinnedFiles, supportPinning)
		{
			// Supplies the pinned value for the pin column before the base provider looks it up.
			GetFileVersionCustomPropertyEvent += new GetFileVersionCustomPropertyDelegate(ItemFileAttachmentViewTypePropertyProvider_GetFileVersionCustomPropertyEvent);
		}

		/// <summary>
		/// Name of the provider
		/// </summary>
		public string Name
		{
			get
			{
				if (ReadOnly)
					return Resource.IDS_ITEM_ATTACHMENTVIEW_READONLY_PROPERTYPROVIDER;
				else
					return Resource.IDS_ITEM_ATTACHMENTVIEW_PROPERTYPROVIDER;
			}
		}

		/// <summary>
		/// Gets the persistent grid object state type for the given context
		/// </summary>
		/// <param name="context">The context for which to get the state type</param>
		/// <returns>A state type if the given context is supported or null</returns>
		public override System.Type GetPersistentGridStateType(string context)
		{
			// The context is ignored; every context gets the read-only attachments grid state.
			return typeof(ItemViewAttachmentsGridState);
		}

		private bool ItemFileAttachmentViewTypePropertyProvider_GetFileVersionCustomPropertyEvent(FileVersion fileVersion, PropertyDefinition propDef, ref object value)
		{
			// Returning true means the value is handled here. If the file is not in the map, value
			// stays as passed in, yet is still reported as handled.
			if (IsPinned && propDef.SystemName == "Pinned{Internal}")
			{
				// this is needed for when we transition an object from a file view item
				// to a file attachment view item
				// In async scenarios if the transitioned file attachment has not been loaded,
				// we make sure that the pinned value actually exists in the map.
				if (m_pinnedFiles != null && m_pinnedFiles.ContainsKey(fileVersion.File))
				{
					value = m_pinnedFiles[fileVersion.File];
				}
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// This Class is to handle the ItemViewAttachmentsGridState GridColumns
	/// </summary>
	public class ItemViewAttachmentsGridState : BaseGridState
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ItemViewAttachmentsGridState()
			: base()
		{
			ColumnMetaData metaData = new ColumnMetaData();

			// Version Property
			metaData.Editable = false;
			this.ColumnSetupInfo.Add("VersionNumber", metaData);

			// Attached Property
			metaData = new ColumnMetaData();
			metaData.Editable = false;
			metaData.FixedWidth = 20;
			metaData.Caption = null;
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
			this.Columns.Clear();

			this.Columns.Add("EntityIcon");
			this.Columns.Add("ClientFileName");
			this.Columns.Add("VersionNumber");
			// The default view shows only the icon, name, version and pin columns.
			this.Columns.Add("Pinned{Internal}");

			this.SetDefaultColumnProperties();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;

using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Framework.ShortcutMgr;
using Connectivity.Common.BatchPlot;
using Connectivity.Services.Item;
using Connectivity.Services.Document;
using Connectivity.Request.Foundation.Currency;

using VDF = Autodesk.DataManagement.Client.Framework;
using Connectivity.Common;
using Connectivity.Common.Windows;

using Connectivity.Request.Foundation.Request.ObjectResolver;
namespace Connectivity.Explorer.Item
{
	//##ModelId=497B1A30027E
	public class ItemRevisionExplorerObject : IDragDropExplorerObject, IExplorerObject, IUrlGenerator, IPlotable, IExplorerShortcut, ICommandExtensionSelectionIdProvider, IPasteProvider, ICommandPlugin
	{
		//##ModelId=497B1A3002A0
		private ItemRevision m_itemRevision;
		//##ModelId=497B1A30032D
		public ItemRevision ItemRevision
		{
			get { return m_itemRevision; }
			set { m_itemRevision = value; }
		}

		//##ModelId=497B1A30035C
		private bool m_compliant = true;

        private bool m_forceRefresh = false;

        //##ModelId=497B1A300236
		public ItemRevisionExplorerObject(ItemRevision itemRevision)
		{
			m_itemRevision = itemRevision;
		}

		//##ModelId=4BA09AB30202
		public void RefreshState()
		{

		}

		//##ModelId=497B1A300268
		public Connectivity.Request.Foundation.Currency.ImageInfo GetImage()
		{
			return Connectivity.Application.VaultBase.VaultImages.GetImageInfo(Connectivity.Application.VaultBase.VaultImages.ImageIds16.ItemMasterShortcut);
		}

		//##ModelId=497B1A300266
		public string Name
		{
			get
			{
				return ItemRevision.ItemNumber;
			}
		}

		//##ModelId=497B1A300370
		public object ContainedObject
		{
			get
			{
				return m_itemRevision;
			}
		}

		//##ModelId=4BA09AB202BB
		public bool Compliant
		{
			get
			{
				return m_compliant;
			}
			set
			{
				m_compliant = value;
			}
		}


        public bool ForceRefresh
        {
            get
            {
                return m_forceRefresh;
            }
            set
            {
                m_forceRefresh = value;
            }
        }

        //##ModelId=4BA09AB2036A
        internal ItemObjectType PropertyProvider
		{
			get
			{
				// Looks up the type registered for this class in the explorer type manager and
				// casts it; an InvalidCastException is thrown if another type is registered there.
				return (ItemObjectType)ExplorerApp.Application.ExplorerTypeManager[typeof(ItemRevisionExplorerObject)];
			}
		}

		//##ModelId=4EC584CD0394
		public Connectivity.Request.Foundation.Currency.PropertyDefinition GetThumbnailPropertyDef()
		{
			Connectivity.Request.Foundation.Currency.PropertyDefinitionDictionary dictionary = PropertyProvider.PropertyList;
			// Returns the first definition whose SystemName is exactly "Thumbnail"
			// (case-sensitive), or null when the item type has none.
			foreach (Connectivity.Request.Foundation.Currency.PropertyDefinition def in dictionary.Values)
			{
				if (def.SystemName.Equals("Thumbnail"))
				{
					return def;
				}
			}
			return null;
		}

		public Uri GenerateUrl(object tagData)
		{
			// The item number is URL-encoded, so a number with spaces, '&' or '=' cannot break the
			// query string added below.
			string encodedName = System.Web.HttpUtility.UrlEncode(this.Name);

			string url = Connectivity.Explorer.Foundation.FoundationRequestWrapper.GenerateUrl(encodedName, ConnectionManager.Instance.Connection.Vault, ConnectionManager.Instance.Connection.Server, "&ObjectType=ItemRevision&Command=Select");
			return new Uri(url.ToString());
        }

        public bool IsUrlAvailable(object tagData)
        {
            // Always true, whatever tagData holds, since a URL can be built from the item number
            // alone.
            return true;
        }


        #region "BatchPlot related code"

        /// <summary>
		/// Get the file versions of the item and of its BOM children
		/// </summary>
		private List<FileVersion> GetReleatedFileVersions(bool latest)
		{
			List<FileVersion> TargetObjectList = new List<FileVersion>();
			List<FileVersion> fVerList;

			// The item's own files come first in the result, then each BOM child's files in the
			// order the links are returned.
			TargetObjectList = this.GetFileVersions();

			// The BOM is read as of DateTime.Now, so children are resolved at call time whatever
			// the latest flag passed in.
			BOMLinkAndRevisions m_bomLinkAndRevisions = Connectivity.Services.Item.ItemServices.Instance.GetAllBOMLinksAndRevisionsByDate(ConnectionManager.Instance.Connection, this.ItemRevision.IterationID, DateTime.Now, BOMLinkAndRevisions.BOMType.Primary, BOMLinkAndRevisions.BOMViewEditOptions.IfoPartLookups);
			List<ItemIterationDependency> Links = new List<ItemIterationDependency>();

			// GetAllChildLinks fills Links for this iteration; if the item has no BOM children the
			// loop adds nothing and only the item's own files come back.
			m_bomLinkAndRevisions.GetAllChildLinks(this.ItemRevision.IterationID, Links);

            foreach (ItemIterationDependency iterationDepObj in Links)
			{
				long ItemIterationId = iterationDepObj.ChildItemIterationID;
				ItemRevision itemRev = Connectivity.Services.Item.ItemServices.Instance.GetItemRevisionByItemIterationId(ConnectionManager.Instance.Connection, ItemIterationId);
				// A throwaway wrapper is built per child only to reuse GetFileVersions, so each
				// child's files pass the same 3D-file test as the parent's.
				fVerList = new ItemRevisionExplorerObject(itemRev).GetFileVersions();
				// No de-duplication is done: a file shared by the parent and a child, or by two
				// children, appears once per occurrence.
				TargetObjectList.AddRange(fVerList);
			}
			return TargetObjectList;
		}
        

        private List<FileVersion> GetFileVersions()
        {
            // get each item's associated files that are NOT 3D files
            List<FileAssociation> primaryFileAssociations = ItemRevision.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Primary);
            List<FileAssociation> printFileAssociations = ItemRevision.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.Print);
            List<FileAssociation> basedOnFileAssociations = ItemRevision.GetFileAssociations(ConnectionManager.Instance.Connection, FileAssociation.AssociationType.BasedOnDependency);
            List<FileAssociation> fileAssociations = new List<FileAssociation>();
            // Primary, print and based-on associations are merged in that order; a file linked in
            // more than one way gives more than one ID.
            fileAssociations.AddRange(primaryFileAssociations);
            fileAssociations.AddRange(printFileAssociations);
            fileAssociations.AddRange(basedOnFileAssociations);


            List<FileVersion> resultFileVersions = new List<FileVersion>();
            List<long> filesToOmit = new List<long>();
            foreach (FileAssociation fileAssociation in fileAssociations)
            {
                // Only associations that are not 3D files add their iteration ID to the list that
                // gets fetched below.
                if (!PrinterUtil.Is3DFile(fileAssociation.FileName))
                {
                    filesToOmit.Add(fileAssociation.FileIterationID);
                }
            }
            List<FileVersion> tmpFileVersions = new List<FileVersion>();
            // The server is queried only when at least one ID was collected; otherwise the empty
            // list is returned without a call.
            if (filesToOmit.Count > 0)
            {
                tmpFileVersions = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, filesToOmit.ToArray());

            }

            return tmpFileVersions;
        }

        #endregion

        public static List<ItemRevision> ToService(List<ItemRevisionExplorerObject> explorerObjects)
		{
			List<ItemRevision> serverNodes = new List<ItemRevision>(explorerObjects.Count);
			foreach (ItemRevisionExplorerObject eObj in explorerObjects)
			{
				serverNodes.Add(eObj.ItemRevision);
			}
			return serverNodes;
		}

        public static List<ItemRevisionExplorerObject> ToExplorer(List<ItemRevision> serviceObjects)
		{
			List<ItemRevisionExplorerObject> explorerObjects = new List<ItemRevisionExplorerObject>(serviceObjects.Count);
			foreach (ItemRevision serverObj in serviceObjects)
			{
				explorerObjects.Add(new ItemRevisionExplorerObject(serverObj));
			}
			return explorerObjects;
		}

		public static List<IExplorerObject> ToIExplorer(List<ItemRevision> serviceObjects)
		{
			List<IExplorerObject> explorerObjects = new List<IExplorerObject>(serviceObjects.Count);
			foreach (ItemRevision serverObj in serviceObjects)
			{
				explorerObjects.Add(new ItemRevisionExplorerObject(serverObj));
			}
			return explorerObjects;
		}


		#region IShortCut Members

		/// <summary>
		/// We provide a custom shortcut as our ItemMaster  is an ExplorerObject in its own right.
		/// </summary>
		public bool CanCreateShortcut(IExplorerTreenode source, IExplorerObject explorerObject)
		{
			// A shortcut is offered only when the target is an ItemRevisionExplorerObject; any
			// other object or null gives false.
			return (explorerObject as ItemRevisionExplorerObject) != null;
		}

		public Shortcut CreateShortcut(IExplorerTreenode source, IExplorerObject explorerObject)
		{
			// The shortcut pairs a new ItemMaster with this wrapper; if explorerObject is of
			// another type the cast yields null.
			return new Shortcut(new ItemMaster(), explorerObject as ItemRevisionExplorerObject);
		}
		#endregion

        public override int GetHashCode()
        {
            // Hashing delegates to the wrapped revision, matching Equals below, so two wrappers
            // around equal revisions share a hash set slot.
            return ItemRevision.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Equality also holds against a bare ItemRevision, so a wrapper can be found in a list
            // of service objects and the reverse.
            if (obj is ItemRevisionExplorerObject)
            {
                return ItemRevision.Equals((obj as ItemRevisionExplorerObject).ItemRevision);
            }
            else if (obj is ItemRevision)
            {
                return ItemRevision.Equals(obj);
            }

            return false;
        }

        public override string ToString()
        {
            return ItemRevision.ItemNumber;
        }

        #region "IPlotable Members"

        public List<FileVersion> GetTargetFileVersions(TargetObjectSettings settings)
        {
            // Related plotting adds the BOM children's files; otherwise only this item's own files
            // are returned.
            if (settings.Related)
            {
                return GetReleatedFileVersions(settings.SourceSettings.Latest);
            }

            return GetFileVersions();
        }

        public string GetRevisions(PlotableObjectSettings settings)
        {
            return ItemRevision.Revision;
        }

        public PlotableObjectIdentity PlotIdentity
        {
            get
            {
                PlotableObjectIdentity identity = new PlotableObjectIdentity();
                identity.PlotId = this.ItemRevision.IterationID;
                identity.PlotName = ItemRevision.ItemNumber;
                identity.RevisionLabel = ItemRevision.Revision;

                // Resolving the object URI is a server request, so each read of PlotIdentity makes
                // a round trip.
                GetObjectUri itemRequest = new GetObjectUri(ConnectionManager.Instance.Connection, this.ItemRevision as object);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(itemRequest);
                identity.PlotObjectUri = itemRequest.Result;

                return identity;
            }
        }

        public Type FactoryType
        {
            get { return typeof(ItemRevisionExplorerObjectFactory); }
        }

        public PlotableObjectSettings GetPlotableObjectSettings(bool latestStatus, bool releasedBiased)
        {
            // ReleasedBiased is always set to false here, whatever value the caller passes.
            return new PlotableObjectSettings() { Latest = latestStatus, ReleasedBiased = false };
		}

		public TargetObjectSettings GetTargetObjectSettings(PlotableObjectSettings plotableObjectSettings, bool related)
		{
			return new TargetObjectSettings() { SourceSettings = plotableObjectSettings, Related = related };
		}

		#endregion

		public bool IsItemAssociation
		{
			get { return true; }
		}

		public string TypeName
		{
			get { return "Item"; }
		}

		public string SubTypeName
		{
			get { return null; }
		}

		public string Label
		{
			get { return this.Name; }
		}

		public long Id
		{
			get { return this.ItemRevision.EntityIterationId; }
		}

		public bool DragSource
		{
			get { return false; }
		}

		private IExplorerDropHandler m_dropHandler = null;

		public IExplorerDropHandler DropHandler
		{
			get
			{
				// The drop handler is created lazily on first use and then reused for the life of
				// this wrapper.
				if (m_dropHandler == null)
				{
					m_dropHandler = new ItemDropHandler(this);
				}

				return m_dropHandler;
			}
		}

		#region IPasteProvider Members

		public IPasteHandler PasteHandler
		{
			get
			{
				string cmdProvider = "item.paste";
				IPasteHandler instancehandler = null;

				try
				{
					// The first registered "item.paste" handler is used; any failure (no handler,
					// empty array, wrong type) is swallowed and null is returned.
					instancehandler = ((Array)ExplorerApp.Instance.ExtHandlerManager.GetCommandHandler(cmdProvider, string.Empty, string.Empty)).GetValue(0) as IPasteHandler;
					instancehandler.Destination = this;
				}
				catch
				{

				}
				return instancehandler;
			}
		}

		public bool IsEnabled(CommandProviderSet.ProviderType pt)
		{
			bool canPaste = false;
			if (pt == CommandProviderSet.ProviderType.Changeorder)
			{
				// Paste is allowed only for the change-order provider type, and only when a
				// handler exists and reports paste as enabled.
				canPaste = PasteHandler != null && PasteHandler.IsPasteEnabled();
			}

			return canPaste;
		}

		#endregion
	}
}

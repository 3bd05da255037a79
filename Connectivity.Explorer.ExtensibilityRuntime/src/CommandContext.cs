/*
 * Wraps an ExplorerCommandContext so that extension commands can read the explorer's selections as
 * ISelection objects and ask for follow-up work after they run. A command sets GoToLocation and
 * ForceRefresh during its execute handler, and ExtensionCommand.OnExecute then calls DoNavigate
 * and Refresh. DoNavigate turns a LocationContext into location path strings, resolves them
 * through Framework.LocationContext and selects the result with a shortcut. The static
 * CreateVaultObject and CreateSelectionSet helpers also serve ExtensionCommand.OnUpdate, which
 * needs them to check selected types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Connectivity.Explorer.Extensibility;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using LocationContext = Autodesk.Connectivity.Explorer.Extensibility.LocationContext;

namespace Connectivity.Explorer.ExtensibilityRuntime
{
	internal class CommandContext : ICommandContext
	{
		/// <summary>
		/// Every call made through this wrapper reads from this explorer context; the constructor
		/// rejects null, so it is never null afterwards.
		/// </summary>
		private ExplorerCommandContext m_explorerContext;
		
		public CommandContext(ExplorerCommandContext context)
		{
			if (context == null)
			    throw new ArgumentNullException("context");
			this.m_explorerContext = context;
		}
		
		internal void Refresh()
		{
		    // A fresh RefreshCommand runs against the same explorer context that the command ran
		    // in.
		    RefreshCommand refreshcommand = new RefreshCommand();
		    refreshcommand.OnExecute(this.m_explorerContext);
		}
		
		public IApplication Application
		{
			get
			{
				// Each read builds a new Application, so no state carries over between reads.
				return new Application();
			}
		}
		
		internal void DoNavigate(LocationContext goToLocation)
		{
			if (goToLocation == null)
				return;
			
			IExplorerTreenode node = null;
			IExplorerObject o = null;
			string fullPath = null;
			string infoPath = null;
			
			// Each entity class yields a container path (fullPath) plus, optionally, a path to the
			// object inside it (infoPath). For example, FILE "$/Designs/a.ipt" gives folder
			// "vaultfolderpath:$/Designs" and object "vaultfilepath:$/Designs/a.ipt"; a FullName
			// without '/' ends navigation.
			if (goToLocation.SelectionTypeId.EntityClassId == "FILE")
			{
				infoPath = string.Format("vaultfilepath:{0}", goToLocation.FullName);
				
				int pos = goToLocation.FullName.LastIndexOf('/');
				if (pos < 0)
					return;
				
                fullPath = goToLocation.FullName.Substring(0, pos);
                fullPath = string.Format("vaultfolderpath:{0}", fullPath);
			}
			else if (goToLocation.SelectionTypeId.EntityClassId == "FLDR")
			{
				// Folders need only the container path, so infoPath stays null and only the folder
				// node is selected.
				fullPath = string.Format("vaultfolderpath:{0}", goToLocation.FullName);
			}
			else if (goToLocation.SelectionTypeId.EntityClassId == "ITEM")
			{
					fullPath = "vaultitempath:$";
					infoPath = string.Format("vaultitemnumber:{0}", goToLocation.FullName);
			}
			else if (goToLocation.SelectionTypeId.EntityClassId == "CO")
			{
					fullPath = "vaultCOpath:$";
					infoPath = string.Format("vaultCOnumber:{0}", goToLocation.FullName);
			}
			else if (goToLocation.SelectionTypeId.EntityClassId == "CUSTENT")
			{
					// For subtype "Project" this gives "vaultProjectpath:$" and
					// "vaultProjectinstancepath:<FullName>".
					fullPath = "vault" + goToLocation.SelectionTypeId.EntityClassSubType + "path:$";
					infoPath = string.Format("vault{0}instancepath:{1}", goToLocation.SelectionTypeId.EntityClassSubType, goToLocation.FullName);
			}
			
			node = Framework.LocationContext.Resolve(fullPath) as IExplorerTreenode;
			if (node == null)
				return;
			
			if (!string.IsNullOrEmpty(infoPath))
			{
				o = Framework.LocationContext.Resolve(infoPath);
				// The resolved custom entity is replaced by a new instance built from its
				// CustomEntity; anything that is not a CustomEntityExplorerObject becomes null.
				if (goToLocation.SelectionTypeId.EntityClassId == "CUSTENT")
				{
					CustomEntityExplorerObject ceo = o as CustomEntityExplorerObject;
					o = ceo == null ? null : CustomEntityTypeCache.Instance.CreateCustomEntityExplorerObjectInstance(ceo.CustomEntity);
				}
			}
			
			// The object may be null here when no infoPath applies or resolution found nothing;
			// the tree node is always set.
			Framework.ShortcutMgr.Shortcut shortcut = new Framework.ShortcutMgr.Shortcut(node, o);
			shortcut.Select(new SetSelectionCallback(this.SetSelectionCallback), false);
		}
		public void SetSelectionCallback(bool success)
		{
	 	}

		// Set this property to indicate that the explorer view should be refreshed.
		// Don't get the property. Only the framwork uses it.
		public bool ForceRefresh {internal get; set;}

		// Set this property to redirect the explorer to a different location after
		// running the command. Don't get the property. Only Framework uses it.
		public LocationContext GoToLocation {internal get; set;}

		/// <summary>
		/// Returns null for null input. Objects that do not provide selection ids are reported as
		/// SelectionTypeId.Other, with their Name and id -1.
		/// </summary>
		internal static ISelection CreateVaultObject(IExplorerObject explorerObject)
		{
			if (explorerObject == null)
				return null;

			VaultSelectionObject selectionObject = null;

			ICommandExtensionSelectionIdProvider provider = explorerObject as ICommandExtensionSelectionIdProvider;
			if (provider == null)
			    selectionObject = new VaultSelectionObject(SelectionTypeId.Other, explorerObject.Name, -1);
			else
			    selectionObject = new VaultSelectionObject(GetTypeId(provider), provider.Label, provider.Id);
			    
			return selectionObject;
		}
		/// <summary>
		/// Maps the provider's TypeName string to a SelectionTypeId. "CUSTENT" builds a per-subtype
		/// id from SubTypeName, and any unlisted name falls back to Other.
		/// </summary>
		private static SelectionTypeId GetTypeId(ICommandExtensionSelectionIdProvider selectionIdProvider)
		{
            switch (selectionIdProvider.TypeName)
            {
                case "File":
                    return SelectionTypeId.File;
                case "FileVersion":
                    return SelectionTypeId.FileVersion;
                case "Folder":
                    return SelectionTypeId.Folder;
                case "Item":
                    return SelectionTypeId.Item;
                case "ChangeOrder":
                    return SelectionTypeId.ChangeOrder;
                case "BOM":
                    return SelectionTypeId.Bom;
         		case "CUSTENT":
         			return new SelectionTypeId(selectionIdProvider.SubTypeName);
                default:
                    return SelectionTypeId.Other;
            }

		}
		/// <summary>
		/// A null selection set gives an empty list. Otherwise each entry is cast to
		/// IExplorerObject and converted in order, so a null entry stays a null ISelection.
		/// </summary>
		internal static IEnumerable<ISelection> CreateSelectionSet(ExplorerSelectionSet explorerSelectionSet)
		{
			int count = 0;
			ArrayList list = null;
			if (explorerSelectionSet != null)
			{
			    list = explorerSelectionSet.Objects;
			    count = list.Count;
			}
			 
			List<ISelection> selectionSet = new List<ISelection>(count);
			for (int i = 0; i < count; ++i)
			{
			    ISelection ob = CreateVaultObject((IExplorerObject) list[i]);
				selectionSet.Add(ob);
			}

			return selectionSet;
		}

		public IEnumerable<ISelection> CurrentSelectionSet
		{
			get
			{
				// Each read builds a new snapshot list of the context's current selection.
				return CreateSelectionSet(this.m_explorerContext.CurrentSelectionSet);
			}
		}

		public IEnumerable<ISelection> ViewSelectionSet
		{
			get
			{
				return CreateSelectionSet(this.m_explorerContext.ViewSelectionSet);
			}
		}

		public IEnumerable<ISelection> NavSelectionSet
		{
			get
			{
				return CreateSelectionSet(this.m_explorerContext.NavSelectionSet);
			}
		}

		public IEnumerable<ISelection> PreviewSelectionSet
		{
			get
			{
				return CreateSelectionSet(this.m_explorerContext.PreviewSelectionSet);
			}
		}
	}
}

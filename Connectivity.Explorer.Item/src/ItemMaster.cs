/*
 * Represents the item master as a childless explorer tree node under the active vault that accepts
 * drops, pastes and shortcuts. The parent comes from the application's active vault. Drop handling
 * goes to a handler created on first use and kept in a field. The paste handler is fetched from
 * the command handler manager on every access and pointed back at this node. Context menu
 * enablement depends on that paste handler, and equality is by type alone, so any two instances
 * stand for the same node.
 */
using ShortcutMgr = Connectivity.Explorer.Framework.ShortcutMgr;
using System;
using System.Collections;
using System.Runtime.Remoting;

using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Item
{
    public class ItemMaster: IExplorerTreenode, IDragDropExplorerObject, IExplorerObject, IExplorerShortcut, IPasteProvider, ICommandPlugin
    {
        #region IExplorerTreenode members

        /// <summary>
        /// Created on the first read of DropHandler and reused for the life of this node.
        /// </summary>
        private IExplorerDropHandler m_dropHandler;
        public ItemMaster() {}
        public string Name {get{return "ItemMaster";}}
        public string DisplayName {get{return Resource.IDS_ITEM_MASTER;}}
        public bool HasChildren {get{return (false);}}
        public bool SortChildren{get{return (true);}}
        public string HelpContext{get{ return "Item Master";}}

        public void RefreshState() { }
        public object ContainedObject
        {
            get { return null; }
        }

        public IExplorerTreenode GetParent()
        {
            // Yields null when the active vault does not implement IExplorerTreenode, because the
            // cast uses as.
            return VaultExplorerAppBase.Instance.ActiveVault as IExplorerTreenode;
        }
        public ArrayList GetChildHierarchy()
        {
            return GetChildren();
        }
        public ArrayList GetChildren()
        {
            // No child nodes are supplied, matching HasChildren reporting false.
            return null;
        }
        public ArrayList GetContainedObjects()
        {
            return null;
        }

        #endregion
        #region IDragDropExplorerObject members

        public bool DragSource {get{return(false);}}
        public IExplorerDropHandler DropHandler
        {
            get
            {
                if (m_dropHandler == null)
                    m_dropHandler = (IExplorerDropHandler)new ItemMasterDropHandler();
                return (m_dropHandler);
            }
        }

        #endregion
        #region Paste Provider

        public IPasteHandler PasteHandler
        {
            get
            {
                string strCmdName = "item.paste";
                IPasteHandler pasteHandler = null;
                try
                {
                    // Only the first element of the returned array is used. If the lookup throws,
                    // the result is not an object array, or the array is empty, the exception is
                    // swallowed below. If the element is not an IPasteHandler, the next line
                    // throws instead. Either way the property returns null.
                    pasteHandler = ((object[])ExplorerApp.Instance.ExtHandlerManager.GetCommandHandler (strCmdName, string.Empty, string.Empty))[0] 
                        as IPasteHandler;
                    // Binds the paste destination to this node before the handler is handed out.
                    pasteHandler.Destination = this;
                }
                catch
                {
                }
                
                return pasteHandler;
            }
        }

        #endregion
        #region ICommandPlugin members

        /// <summary>
        /// Only the shell context menu is enabled, when pasting is possible.
        /// </summary>
        /// <param name="pt">The provider type to check</param>
        /// <returns></returns>
        public bool IsEnabled(CommandProviderSet.ProviderType pt)
        {
            bool bRet = false;
            if (pt == CommandProviderSet.ProviderType.ShellContextMenu)
            {
                // Each read of PasteHandler repeats the lookup, so this performs it twice. Any
                // lookup failure makes the result false.
                bRet = PasteHandler != null && PasteHandler.IsPasteEnabled();
            }

            return bRet;
        }
        #endregion
        #region IExplorerShortcut members

        public ImageInfo GetImage()
        {
            return FrameworkImages.GetImageInfo ( FrameworkImages.ImageIds16.SearchSmall );
        }
        public bool CanCreateShortcut(IExplorerTreenode source, IExplorerObject explorerObject )
        {
            // The as test also accepts subclasses of ItemMaster. Any other object, or null, is
            // refused.
            if(explorerObject as ItemMaster == null) return(false);

            return (true);
        }
        public ShortcutMgr.Shortcut CreateShortcut(IExplorerTreenode source, IExplorerObject explorerObject)
        {
            // explorerObject becomes null here if it is not an ItemMaster.
            return new ShortcutMgr.Shortcut(explorerObject as ItemMaster, null);
        }

        #endregion
        #region Object Overrides

        public override bool Equals(Object obj)
        {
            if(obj==null)
            {
                return (false);
            }
            if(obj.GetType()!= GetType())
            {
                return (false);
            }
            // Both hash codes come from the runtime type, so after the type check this is always
            // true: any two ItemMaster instances compare equal.
            return (obj.GetHashCode() == GetHashCode());
        }
        public override  int  GetHashCode () { return (GetType().GetHashCode()); }
        public override  string ToString () { return (Name); }

        #endregion
    }
}

/*
 * Describes the item master to the explorer as an object type. It supplies the root tree node, the
 * content view, a saved-search folder and the contained item revision type. It also maps the
 * vaultitempath URI scheme to and from item master objects. The view provider and the saved-search
 * folder are held per instance and reused on every request.
 */
using System;
using System.Security.Cryptography;

using DevExpress.Skins;
using DevExpress.LookAndFeel;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;

using Connectivity.Application.VaultBase;
using Connectivity.Common.Windows;
using Connectivity.Common;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Currency;



namespace Connectivity.Explorer.Item
{
    public class ItemMasterObjectType:IExplorerObjectType,ITreenodeProvider,IObjectResolver
    {
        /// <summary>
        /// Built on the first ContentViewProvider call and returned for every later call, whatever
        /// instance is passed.
        /// </summary>
        private ViewProvider m_viewProvider;
        readonly string URIscheme = "vaultitempath:";
        SaveSearchFolder m_SearchFolder = new SaveSearchFolder(typeof(ItemRevisionExplorerObject));

        public ItemMasterObjectType() {}

        #region IExplorerType Members

        public override Type Type {get {return typeof(ItemMaster);}}
        public override ITreenodeProvider TreenodeProvider {get { return(this); }}

        public override IViewProvider ContentViewProvider(IExplorerObject instance)
        {
            if(m_viewProvider==null)
            {
                //Create plugin for objects dislayed in explorer window
                IExplorerControl control= new ItemMasterControl();  
                m_viewProvider = new ViewProvider(control,true);
            }
            return m_viewProvider;
        }
        public override IObjectResolver ObjectResolver{ get{return(this as IObjectResolver);} }

        #endregion

        #region ITreenodeProvider Members

        public IExplorerTreenode GetRootnode()
        {
            // only create the item master tree node if the user has items enabled
            if (ItemCOUIEnablementCache.Instance.ItemEnabled)
                return (new ItemMaster());
            // Returning null leaves the tree without an item master node.
            return null;
        }

        /// <summary>
        /// Returns the ItemMaster Saved Search folder.
        /// </summary>
        /// <returns></returns>
        public IExplorerTreenode GetSearchFolder()
        {
            return m_SearchFolder;
        }

        /// <summary>
        /// Each Item Master tree node contains itemobjects
        /// </summary>
        /// <returns></returns>
        public IExplorerObjectType GetContainedType()
        {
            return ExplorerApp.Application.ExplorerTypeManager[typeof(ItemRevisionExplorerObject)];
        }

        #endregion
        #region UriSchemes

        /// <summary>
        /// Strips the trailing colon, so the registered scheme is vaultitempath while generated
        /// URIs keep the colon.
        /// </summary>
        public string[] URISchemes{get{return (new string[] {URIscheme.TrimEnd(new char[] {':'} ) } ) ;}}

        public IExplorerObject ResolveObject(string uri)
        {
            // Every URI resolves to a new ItemMaster, and because ItemMaster equality is by type,
            // it equals any earlier instance.
            return new ItemMaster();
        }
        public string GetObjectURI(IExplorerObject current, IExplorerObject container)
        {
            // Yields vaultitempath:$ for any arguments, which ResolveObject turns back into an
            // ItemMaster.
            return URIscheme+"$";
        }
        public string GetObjectImageMetaData(IExplorerObject current, IExplorerObject container)
        {
            return string.Empty;
        }
        public ImageInfo ResolveObjectImage(string uri, string metaData)
        {
            // Same icon as ItemMaster.GetImage, whatever the URI or metadata.
            return FrameworkImages.GetImageInfo ( FrameworkImages.ImageIds16.SearchSmall );
        }
        #endregion 
    }
}

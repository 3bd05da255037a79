/*
 * Supplies the change order root node of the explorer tree and its content view, and resolves that
 * node from a URI. The root appears only while change orders are enabled, and holds
 * ChangeOrderExplorerObject entries plus a saved-search folder for that type. Resolution ignores
 * the URI it is given and always returns a new COMaster.
 */
using System;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class COMasterObjectType : IExplorerObjectType, ITreenodeProvider, IObjectResolver
    {
        private ViewProvider m_viewProvider;
        private SaveSearchFolder m_SearchFolder = new SaveSearchFolder(typeof(ChangeOrderExplorerObject));
        /// <summary>
        /// Prefix with the colon; URISchemes reports it without the colon, and every object URI is
        /// this prefix plus "$", i.e. "vaultCOpath:$".
        /// </summary>
        private readonly string URIscheme = "vaultCOpath:";

        public COMasterObjectType()
        { }

        public override Type Type
        {
            get { return typeof(Connectivity.Explorer.ChangeOrderObjects.COMaster); }
        }

        public override ITreenodeProvider TreenodeProvider
        {
            get { return this; }
        }

        /// <summary>
        /// Creates the COMasterControl on the first call and returns the same view provider for
        /// every instance after that.
        /// </summary>
        public override IViewProvider ContentViewProvider(IExplorerObject instance)
        {
            if (m_viewProvider == null)
            {
                IExplorerControl ctrl = new COMasterControl();
                m_viewProvider = new ViewProvider(ctrl, true);
            }
            return m_viewProvider;
        }

        public override IObjectResolver ObjectResolver
        {
            get
            {
                return this;
            }
        }

        public IExplorerTreenode GetSearchFolder()
        {
            return m_SearchFolder;
        }

        public IExplorerObjectType GetContainedType()
        {
            return ExplorerApp.Application.ExplorerTypeManager[typeof(ChangeOrderExplorerObject)];
        }
        
        /// <summary>
        /// Null hides the root while change orders are disabled; the setting is read on each call.
        /// </summary>
        public IExplorerTreenode GetRootnode()
        {
            if (ItemCOUIEnablementCache.Instance.COEnabled)
            {
                return new COMaster();
            }
            else
            {
                return null;
            }
        }

        public IExplorerObject ResolveObject(string uri)
        {
            return new COMaster();
        }

        public string[] URISchemes
        {
            get
            {
                return new string[] { URIscheme.TrimEnd(':') };
            }
        }

        public string GetObjectURI(IExplorerObject current, IExplorerObject container)
        {
            return URIscheme + "$";
        }

        public string GetObjectImageMetaData(IExplorerObject current, IExplorerObject container)
        {
            return string.Empty;
        }

        public ImageInfo ResolveObjectImage(string uri, string metaData)
        {
            return FrameworkImages.GetImageInfo(FrameworkImages.ImageIds16.PartsList);
        }
    }     
}

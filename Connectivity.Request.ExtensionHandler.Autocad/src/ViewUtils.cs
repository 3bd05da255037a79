/*
 * Finds the viewer program for a local file; only DWG files get a viewer path, taken from the
 * installed application locations.
 */
using System;
using System.IO;
using System.Windows;
using Connectivity.Request.Runtime;
using Connectivity.Request.Document.Currency;
using File = System.IO.File;
using Connectivity.Request.Document.Shared.Utils;
using Connectivity.Request.Common.Internal;
using Connectivity.Request.Common.Internal.Utils;
using DWDataProvider = Connectivity.Request.Document.Currency;

namespace Connectivity.Request.ExtensionHandler.Autocad.Internal
{
    #region ViewUtils
    
    internal class ViewUtils
    {
        private RequestContext m_rContext;

        #region Constructors

        /// <summary>
        /// Rejects a null context with a plain Exception.
        /// </summary>
        public ViewUtils(RequestContext rContext)
        {
            if (rContext == null)
            {
                throw new Exception("rContext == null");
            }
            m_rContext = rContext;
        }        

        #endregion

        #region Public Methods
        /// <summary>
        /// A missing file throws an Exception with no message. The extension is lowercased first,
        /// so .DWG also matches, and any other extension returns null.
        /// </summary>
        public string GetViewerPath(string fileToView)
        {
            var file = new FileInfo(fileToView);
            if (!file.Exists)
            {
                throw new Exception();
            }

            //Autodesk.Viewer.Autocad.dll will handle all the application switching for dwg files

            if (file.Extension.ToLower() == ".dwg")
            {
                return AcadApplicationLocations.GetDwgViewerPath();
            }
            return null;
        }

        #endregion
    }
    #endregion
}

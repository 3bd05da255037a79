/*
 * Gives Inventor files a clipboard handler that never accepts anything: Valid and Check both
 * return false, and GetSources returns null.
 */
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;
using Connectivity.Request.Document;
using Autodesk.Connectivity.WebServices;


namespace Connectivity.Explorer.ExtensionHandlerInventor
{
    class PastableFileExtensionHandler : IPastableObjectHandler
    {
        public bool Valid
        {
            get
            {
                return false;
            }
        }

        public bool Check(ref List<IPastable> objs, ExplorerObjectClipboard.CheckTypeEnum checkType)
        {
            return false;
        }

        public List<object> GetSources(List<IPastable> objs)
        {
            return null;
        }
    }
}

/*
 * Decides, per content source, whether a property definition can be edited or created by matching
 * its lowercased property set id against id lists. The base class accepts any id in the source's
 * own PropSetIdArray. The AutoCAD variant also requires a standard set, and the Inventor DWG
 * variant accepts either a standard set or one listed by a linked Inventor source.
 */
using System;
using System.Collections.Generic;

using adminproxy = Connectivity.Proxies.Admin.AdminServiceProxy;
using docproxy = Connectivity.Proxies.Document.DocumentServiceProxy;
using docmethod = Connectivity.Proxies.Document.DocumentServiceMethods;

namespace Connectivity.Services.Document
{
    public class ContentSource
    {
        /// <summary>
        /// Shared lowercase ids. Lookups lowercase the property's id first, so entries here and in
        /// PropSetIdArray must be lowercase to match.
        /// </summary>
        private static List<string> m_canCreatePropSetIds = new List<string>();
        static ContentSource()
        {
            m_canCreatePropSetIds.Add("f29f85e0-4ff9-1068-ab91-08002b27b3d9");
            m_canCreatePropSetIds.Add("d5cdd502-2e9c-101b-9397-08002b2cf9ae");
            m_canCreatePropSetIds.Add("d5cdd505-2e9c-101b-9397-08002b2cf9ae");
        }

        /// <summary>
        /// Starts empty; PropSetIdArray hands out this live list, so ids added through it take
        /// effect in every check.
        /// </summary>
        private List<string> m_propSetIdArrayField = new List<string>();
        private adminproxy.CtntSrc m_ctntSrc = new Connectivity.Proxies.Admin.AdminServiceProxy.CtntSrc();

        /// <summary>
        /// A null argument leaves the placeholder with Id 0 and an empty system name instead of
        /// failing.
        /// </summary>
        public ContentSource(adminproxy.CtntSrc ctntSrc)
        {
            m_ctntSrc.Id    = 0;
            m_ctntSrc.SysName = string.Empty;

            if (ctntSrc == null)
                return;
            m_ctntSrc = ctntSrc;
        }

        public static List<string> MicrosoftStandardPropSetIds
        {
            get{return m_canCreatePropSetIds;}
        }

        public long Id { get { return m_ctntSrc.Id; } }

        public string SystemName { get { return m_ctntSrc.SysName; } }

        public List<string> PropSetIdArray { get { return m_propSetIdArrayField; } }

        public virtual bool IsEditableProperty(Foundation.PropertyDefinition propDef)
        {
            return PropSetIdArray.Contains(propDef.PropertySetId.ToLower());
        }

        public virtual bool CanCreateProperty(Foundation.PropertyDefinition propDef)
        {
            return PropSetIdArray.Contains(propDef.PropertySetId.ToLower());
        }
    }

    public class AutoCADContentSource:ContentSource
    {
        public AutoCADContentSource(adminproxy.CtntSrc ctntSrc) : base(ctntSrc) { }

        public override bool CanCreateProperty(Foundation.PropertyDefinition propDef)
        {
            string sid = propDef.PropertySetId.ToLower();
            bool bRet = PropSetIdArray.Contains(sid);
            // Creation needs the id in both lists: an id found only in PropSetIdArray yields
            // false.
            if (bRet)
                bRet = MicrosoftStandardPropSetIds.Contains(sid);
            return bRet;
        }
    }

    
    
    public class InventorDWGContentSource : ContentSource
    {
        private ContentSource m_inventorCtntSrc;

        public ContentSource InventorContentSource
        {
            set { m_inventorCtntSrc = value; }
        }

        public InventorDWGContentSource(adminproxy.CtntSrc ctntSrc) : base(ctntSrc) { }

        public override bool CanCreateProperty(Foundation.PropertyDefinition propDef)
        {
            string sid = propDef.PropertySetId.ToLower();
            bool bRet = PropSetIdArray.Contains(sid);
            if (bRet)
            {
                bRet = MicrosoftStandardPropSetIds.Contains(sid);

                // A non-standard id already in this source's list is still creatable when the
                // linked Inventor source also lists it; with no link set it stays false.
                if (!bRet && m_inventorCtntSrc != null)
                {
                    bRet = m_inventorCtntSrc.PropSetIdArray.Contains(sid);
                }
            }
            return bRet;
        }
    }
}

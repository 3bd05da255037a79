/*
 * Answers whether a property may be edited or created, either globally or for one content source,
 * using the server's content-source configuration, which is loaded lazily on first use. Each
 * public check first calls the initializer, then rejects keys in a fixed non-editable list before
 * consulting the id-to-source map or the combined property-set id list. During loading each source
 * is wrapped in a class chosen by its system name. An Inventor DWG source is linked to the
 * Inventor source so its creation check can consult it.
 */
using System;
using System.Collections.Generic;

using docproxy = Connectivity.Proxies.Document.DocumentServiceProxy;
using docmethod = Connectivity.Proxies.Document.DocumentServiceMethods;

using secproxy = Connectivity.Proxies.Security.SecurityServiceProxy;
using secmethod = Connectivity.Proxies.Security.SecurityServiceMethods;

using adminproxy = Connectivity.Proxies.Admin.AdminServiceProxy;
using adminmethod = Connectivity.Proxies.Admin.AdminServiceMethods;

using proxyinfo = Connectivity.Proxies.Utils.CommonProxyInfo;


namespace Connectivity.Services.Document
{
    public class ContentSourceCfg
    {
        /// <summary>
        /// These are matched against PropertyDefinition.Key as whole strings in the same
        /// "!"-separated form. Such properties are therefore never editable or creatable, however
        /// their property set is configured.
        /// </summary>
        const string PROP_REVISION_ID   = @"Revision Id!d861fb30-3136-11d1-9e92-0060b03c1ca6!uniqueidentifier";
        const string PROP_DATABASE_ID   = @"Database Id!d861fb30-3136-11d1-9e92-0060b03c1ca6!uniqueidentifier";
        const string PROP_FILE_SIZE     = @"12!b725f130-47ef-101a-a5f1-02608c9eebac!bigint";
        const string PROP_CREATE_DATE   = @"15!b725f130-47ef-101a-a5f1-02608c9eebac!datetime";
        const string PROP_LAST_WRITE    = @"14!b725f130-47ef-101a-a5f1-02608c9eebac!datetime";
        const string PROP_APP_NAME      = @"18!f29f85e0-4ff9-1068-ab91-08002b27b3d9!nvarchar";

        private proxyinfo m_proxyInfo;

        /// <summary>
        /// Union of every loaded source's property-set ids, without duplicates, used by
        /// IsEditableProperty.
        /// </summary>
        private List<string> m_retPSetIds = new List<string>();
        /// <summary>
        /// Keyed by server content-source id; the first source with a given id wins and later
        /// duplicates are skipped.
        /// </summary>
        private Dictionary<long, ContentSource> m_id_to_ctntSrc = new Dictionary<long, ContentSource>();
        /// <summary>
        /// Set only after a load completes; if the server call throws, it stays false and the next
        /// check retries.
        /// </summary>
        private bool m_isInit = false;

        private static List<string> m_nonEditablePropertyKeys = new List<string>();
        static ContentSourceCfg()
        {
            m_nonEditablePropertyKeys.Add(PROP_REVISION_ID);
            m_nonEditablePropertyKeys.Add(PROP_DATABASE_ID);
            m_nonEditablePropertyKeys.Add(PROP_FILE_SIZE);
            m_nonEditablePropertyKeys.Add(PROP_CREATE_DATE);
            m_nonEditablePropertyKeys.Add(PROP_LAST_WRITE);
            m_nonEditablePropertyKeys.Add(PROP_APP_NAME);
        }

        public ContentSourceCfg(proxyinfo proxyInfo)
	    {
            m_proxyInfo = proxyInfo;
	    }

        private void _InitContentSourceCfg()
        {
            // The server configuration is fetched once per instance, and later calls reuse the map
            // even if the server's configuration changes.
            if (!m_isInit)
            {
                adminproxy.ServerCfg serverConfig =
                    adminmethod.GetServerConfiguration(m_proxyInfo.SecurityContext);

                adminproxy.CtntSrc[] allSources = serverConfig.CtntSrcArray;
                // With no sources the map stays empty and every per-source check returns false,
                // but loading still counts as done.
                if (allSources != null)
                {
                    ContentSource inventorCtntSrc = null;
                    InventorDWGContentSource inventorDWGCtntSrc = null;

                    for (int i = 0; i < allSources.Length; i++)
                    {
                        if (!m_id_to_ctntSrc.ContainsKey(allSources[i].Id))
                        {
                            ContentSource ctntSrc = null;

                            // System names are compared case-insensitively in this order:
                            // "AutoCAD", then "Inventor DWG", then "Inventor". Any other name,
                            // such as "Other", gets the base ContentSource, and a null name
                            // compares unequal to each and does too.
                            switch (String.Compare(allSources[i].SysName, "AutoCAD", true))
                            {
                                case 0:
                                    // content source names are case insensitive
                                    ctntSrc = new AutoCADContentSource(allSources[i]);
                                    break;
                                default:
                                    switch (String.Compare(allSources[i].SysName, "Inventor DWG", true))
                                    {
                                        case 0:
                                            // content source names are case insensitive
                                            inventorDWGCtntSrc = 
                                                new InventorDWGContentSource(allSources[i]);
                                            ctntSrc = inventorDWGCtntSrc;
                                            break;
                                        default:
                                            switch(String.Compare(allSources[i].SysName, "Inventor", true))
                                            {
                                                case 0:
                                                    inventorCtntSrc = new ContentSource(allSources[i]);
                                                    ctntSrc = inventorCtntSrc;
                                                    break;
                                                default:
                                                    ctntSrc = new ContentSource(allSources[i]);
                                                    break;
                                            }
                                            break;
                                    }
                                    break;
                            }

                            m_id_to_ctntSrc.Add(allSources[i].Id, ctntSrc);

                            // Copies the source's ids as they stand, so the union holds whatever
                            // those lists contain at load time.
                            for (int j = 0; j < ctntSrc.PropSetIdArray.Count; j++)
                            {
                                if (false == m_retPSetIds.Contains(ctntSrc.PropSetIdArray[j]))
                                {
                                    m_retPSetIds.Add(ctntSrc.PropSetIdArray[j]);
                                }
                            }
                        }
                    }

                    // The link is made after the loop, so the pairing works whichever of the two
                    // sources appears first. If several sources share a name, the last one of each
                    // is linked.
                    if (inventorDWGCtntSrc != null && inventorCtntSrc != null)
                    {
                        inventorDWGCtntSrc.InventorContentSource = inventorCtntSrc;
                    }
                }
                m_isInit = true;
            }
        }

        public bool IsEditableProperty(Foundation.PropertyDefinition propDef)
        {
            _InitContentSourceCfg();

            // Checks the key list, then the union as given without lowercasing, so the id must
            // appear in the same case it has in a source's list.
            if (m_nonEditablePropertyKeys.Contains(propDef.Key))
                return false;

            if (!m_retPSetIds.Contains(propDef.PropertySetId))
                return false;

            return true;
        }

        public bool IsEditablePropertyForContentSource(Foundation.PropertyDefinition propDef, long ctntSrcId)
        {
            _InitContentSourceCfg();

            // A null definition, a fixed non-editable key or an unknown source id all give false
            // before the source's own rule is asked.
            if (propDef == null)
                return false;

            if (m_nonEditablePropertyKeys.Contains(propDef.Key))
                return false;

            ContentSource ctntSrc = null;
            if (false == m_id_to_ctntSrc.TryGetValue(ctntSrcId, out ctntSrc))
                return false;

            return ctntSrc.IsEditableProperty(propDef);
        }

        public bool CanCreatePropertyForContentSource(Foundation.PropertyDefinition propDef, long ctntSrcId)
        {
            _InitContentSourceCfg();

            if (propDef == null)
                return false;

            // This is the same gate as the edit check; only the final rule differs, which lets
            // AutoCAD and Inventor DWG sources restrict creation further.
            if (m_nonEditablePropertyKeys.Contains(propDef.Key))
                return false;

            ContentSource ctntSrc = null;
            if (false == m_id_to_ctntSrc.TryGetValue(ctntSrcId, out ctntSrc))
                return false;

            return ctntSrc.CanCreateProperty(propDef);
        }
    }
}

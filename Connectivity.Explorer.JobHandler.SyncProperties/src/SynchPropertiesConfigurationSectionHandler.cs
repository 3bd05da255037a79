/*
 * Reads a configuration section whose child elements each carry an "extension" attribute and sorts
 * the lowercased extensions into five lists by element name. GetConfiguration loads the section
 * through ConfigurationManager, which calls Create, and casts the handler instance that Create
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;

using Autodesk.DataManagement.Client.Framework.Forms;

namespace Connectivity.Explorer.JobHandler.SyncProperties
{
    public class SynchPropertiesConfigurationSectionHandler : IConfigurationSectionHandler
    {
        private List<string> m_queueDwfJobExtensions = new List<string>();
        private List<string> m_queuePdfJobExtensions = new List<string>();
        private List<string> m_queueDxfJobExtensions = new List<string>();
        private List<string> m_queueStepJobExtensions = new List<string>();
        private List<string> m_queueUpdateRevisionBlockExtensions = new List<string>();

        public List<string> QueueDwfJobExtensions
        {
            get
            {
                return m_queueDwfJobExtensions;
            }
        }

        public List<string> QueueUpdateRevisionBlockExtensions
        {
            get
            {
                return m_queueUpdateRevisionBlockExtensions;
            }
        }

        public List<string> QueuePdfJobExtensions
        {
            get
            {
                return m_queuePdfJobExtensions;
            }
        }

        public List<string> QueueDxfJobExtensions
        {
            get
            {
                return m_queueDxfJobExtensions;
            }
        }

        public List<string> QueueStepJobExtensions
        {
            get
            {
                return m_queueStepJobExtensions;
            }
        }

        /// <summary>
        /// Any exception from loading the section is rethrown as InvalidOperationException with the
        /// original as inner exception.
        /// </summary>
        public static SynchPropertiesConfigurationSectionHandler GetConfiguration(string sectionName)
        {
            try
            {
                return (SynchPropertiesConfigurationSectionHandler)ConfigurationManager.GetSection(sectionName);
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    throw new InvalidOperationException("config error", ex);
                }
            }

            return null;
        }

        #region IConfigurationSectionHandler Members

        /// <summary>
        /// Only element nodes with at least one attribute are read. Unknown element names are
        /// ignored, and a repeated extension is added again. An element without an "extension"
        /// attribute fails inside the try, is shown through Library.ShowError, and the loop goes on
        /// with the next node.
        /// </summary>
        public object Create(object parent, object configContext, System.Xml.XmlNode section)
        {
            foreach (XmlNode node in section.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.Attributes.Count > 0)
                {
                    try
                    {
                        // Lowercasing here matches the lowercased file extension used by
                        // GetQueueJobsOptions.
                        string ext = node.Attributes["extension"].Value.ToLower();
                        if (node.Name == "queueDwfCreateJob")
                        {
                            m_queueDwfJobExtensions.Add(ext);
                        }
                        else if (node.Name == "queuePdfCreateJob")
                        {
                            m_queuePdfJobExtensions.Add(ext);
                        }
                        else if (node.Name == "queueUpdateRevisionBlockJob")
                        {
                            m_queueUpdateRevisionBlockExtensions.Add(ext);
                        }
                        else if(node.Name == "queueDxfCreateJob")
                        {
                            m_queueDxfJobExtensions.Add(ext);
                        } else if (node.Name == "queueStepCreateJob")
                        {
                            m_queueStepJobExtensions.Add(ext);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex != null)
                        {
                            Library.ShowError(ex, null);
                        }
                    }
                }
            }

            // The handler itself is the section object, so callers read the filled lists from it.
            return this;
        }

        #endregion
    }
}

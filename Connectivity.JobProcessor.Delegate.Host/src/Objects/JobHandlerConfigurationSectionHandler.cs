/*
 * Reads the connectivityExplorer/jobHandlers config section into a list that pairs job classes
 * with handler types. GetConfiguration asks ConfigurationManager for the section, and
 * ConfigurationManager calls Create with the section's XML. Create appends one HandlerConfigInfo
 * for each valid jobHandler element and returns the same instance, which GetConfiguration casts
 * back and hands out.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;
using Autodesk.DataManagement.Client.Framework.Forms;


namespace Connectivity.JobHandlers.Services.Objects
{
    /// <summary>
    /// Handler Configuration class. Used to get the job handler configuration settings defined in the
    /// config file.
    /// </summary>
    public class JobHandlerConfigurationSectionHandler : IConfigurationSectionHandler
    {
        private List<HandlerConfigInfo> m_handlerConfigInfoList = new List<HandlerConfigInfo>();

        /// <summary>
        /// Gets the job handlers configuration information
        /// </summary>
        public List<HandlerConfigInfo> JobHandlerConfigInfoList
        {
            get { return this.m_handlerConfigInfoList; }
        }

        private JobHandlerConfigurationSectionHandler()
        {
        }

        /// <summary>
        /// Gets the configuratio settings specified in the job handler configuration section.
        /// </summary>
        /// <returns></returns>
        public static JobHandlerConfigurationSectionHandler GetConfiguration()
        {
            try
            {
                ConfigurationManager.GetSection("connectivityExplorer/jobHandlers");

                // Returns null when the section is not present; any exception raised while loading
                // it is rethrown as an InvalidOperationException with the original as its inner
                // exception.
                return (JobHandlerConfigurationSectionHandler)ConfigurationManager.GetSection("connectivityExplorer/jobHandlers");
            }
            catch (Exception exception)
            {
                if (exception != null)
                {
                    throw new System.InvalidOperationException("config error", exception);
                }
            }
            
            return null;
        }

        #region IConfigurationSectionHandler Members

        object IConfigurationSectionHandler.Create(object parent, object configContext, XmlNode section)
        {
            // Only element children named jobHandler that carry at least one attribute are read;
            // comments, text and other elements are ignored.
            foreach (XmlNode childNode in section.ChildNodes)
            {
                if (childNode.NodeType == XmlNodeType.Element
                    && childNode.Name == "jobHandler"
                    && childNode.Attributes.Count > 0)
                {
                    try
                    {
                        // A missing class or handler attribute makes the indexer return null, so
                        // .Value throws; the catch shows the error and skips only that entry.
                        string jobClass = childNode.Attributes["class"].Value;
                        string handlerType = childNode.Attributes["handler"].Value;
                        m_handlerConfigInfoList.Add(new HandlerConfigInfo(jobClass, handlerType));
                    }
                    catch (Exception exception)
                    {
                        if (exception != null)
                        {
                            Library.ShowError(exception,null);
                        }
                    }
                }
            }

            // Returning this makes the filled list available through JobHandlerConfigInfoList
            // after GetConfiguration casts the result.
            return this;
        }

        #endregion


        /// <summary>
        /// Used to hold a single job handler configuration.
        /// </summary>
        public class HandlerConfigInfo
        {
            private string m_jobClass;
            private string m_handlerType;

            public HandlerConfigInfo(string jobClass, string handlerType)
            {
                // The job class is lower-cased so that it matches the lower-cased lookup in
                // JobHandlerManager.GetHandler; for example, "PDF.Create" is stored as
                // "pdf.create".
                m_jobClass = jobClass.ToLower();
                m_handlerType = handlerType;
            }

            public string JobClass
            {
                get { return this.m_jobClass; }
            }

            public string HandlerType
            {
                get { return this.m_handlerType; }
            }
        }
    }
}

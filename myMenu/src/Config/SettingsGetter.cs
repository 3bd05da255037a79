/*
 * Builds the path of MenuDefinitions.xml from the configuration-path service and loads it, logging
 * any load failure and returning null, so a missing or malformed file reads as having no settings.
 */
using System;
using System.Collections.Concurrent;
using System.Xml.Linq;
using Common;
using System.Reflection;
using log4net;

namespace myMenu.Config
{
    public class SettingsGetter : ISettingsGetter
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly string _uri;
        public SettingsGetter()
        {
            IVdsConfigurationPath vdsConfigurationPath = ServiceLocator.Instance.Get<IVdsConfigurationPath>();
            _uri = vdsConfigurationPath.GetVaultDirectoryFile("MenuDefinitions.xml");
        }
        public XDocument GetXDocument()
        {
            try
            {
                return XDocument.Load(_uri);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return null;
        }
    }
}

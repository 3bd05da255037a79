using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace Connectivity.Common
{
    /// <summary>
    /// Opens a help topic: the topic's page under the help folder or address named by the
    /// "HelpRoot" application setting ("{HelpRoot}/{topic}.htm"); with no help root nothing opens.
    /// </summary>
    public partial class HelpManager
    {
        private static readonly HelpManager s_instance = new HelpManager();

        public static HelpManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>The page of the last topic asked for; null before the first.</summary>
        public string LastTopicPage { get; private set; }

        public void RedirectHelp(string topic, string subTopic)
        {
            string root = ConfigurationManager.AppSettings["HelpRoot"];
            string page = (string.IsNullOrEmpty(subTopic) ? topic : subTopic) + ".htm";
            LastTopicPage = string.IsNullOrEmpty(root) ? page : root.TrimEnd('/', '\\') + "/" + page;
            if (string.IsNullOrEmpty(root))
                return;
            try
            {
                Process.Start(LastTopicPage);
            }
            catch (Exception e) when (e is System.ComponentModel.Win32Exception || e is FileNotFoundException)
            {
                Trace.WriteLine("Help page " + LastTopicPage + " could not be opened: " + e.Message);
            }
        }
    }
}

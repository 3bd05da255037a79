/*
 * Opens help content for a help id or search text, either from an online help site or from a local
 * folder. The first RedirectHelp call reads HelpRedirection.xml from the Help folder beside the
 * assembly, which fills the prefixes, locations, language and domain id. Each call then chooses
 * offline mode when the config has no URL element or the DNS check fails, builds a URL or file
 * path with the suffix helpers, and passes it to ShowHelpStr. The constructor reads the default
 * browser path once, and only local searches use it.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml;

namespace JALVIREX.Common.Utils
{
    public class HelpManager
    {
        private static HelpManager m_helpManager;

        /// <summary>
        /// Set only when the config holds a URL element; otherwise help is always opened offline.
        /// </summary>
        private bool m_useOnline;
        /// <summary>
        /// Becomes true only after the config file was read without throwing, so a missing file
        /// makes every RedirectHelp call throw again.
        /// </summary>
        private bool m_loadRedirectionConfig;
        private string m_currentLanguage = string.Empty;
        private string m_helpProductName = string.Empty;
        private string m_onlinePrefix = string.Empty;
        private string m_onlineLocation = string.Empty;
        private string m_offlinePrefix = string.Empty;
        private string m_offlineLocation = string.Empty;
        /// <summary>
        /// Browser executable read from the registry; stays empty when the lookup fails or finds no
        /// .exe.
        /// </summary>
        private string m_htmlfileShellPath = string.Empty;

        private readonly string BASE_ADDRESS = "index.html";
        private readonly string HTM_SUFFIX = ".htm";

        private HelpManager()
        {
            GetDefaultBrowser();
        }

        public static HelpManager Instance
        {
            get
            {
                if (m_helpManager == null)
                {
                    m_helpManager = new HelpManager();
                }
                return m_helpManager;
            }
        }
        public string HelpProductName
        {
            get
            {
                return m_helpProductName;
            }
            set
            {
                m_helpProductName = value;
            }
        }

        /// <summary>
        /// Appended to normalized help ids. The config's DomainId fills it only while it is still
        /// null, so a value set beforehand, even an empty one, wins.
        /// </summary>
        public string HelpDomainId { get; set; }


        /// <summary>
        /// A non-empty helpId takes precedence over searchString. When both are empty, offline mode
        /// opens the help folder and online mode asks for the context id NoHelpId.
        /// </summary>
        public void RedirectHelp(string helpId, string searchString)
        {
            if (!m_loadRedirectionConfig)
            {
                ReadHelpRedirectionConfig();
                // A missing Language attribute leaves this null or empty, and the default "enu" is
                // used; the ToUpper calls in the online suffixes need a value here.
                if (string.IsNullOrEmpty(m_currentLanguage))
                {
                    m_currentLanguage = GetCurrentLanguageVersion();
                }
            }

            if (string.IsNullOrEmpty(HelpProductName))
            {
                throw new ArgumentNullException(@"HelpProductName");
            }

            string helpStr = string.Empty;
            bool isLocalSearch = false;

            if (!m_useOnline || !IsNetConnection())
            {
                // The backslash lets index.html and contexthelp paths be appended. An empty
                // location is left alone, so the existence check then looks for index.html
                // relative to the current directory.
                if (!string.IsNullOrEmpty(m_offlineLocation) && !m_offlineLocation.EndsWith(@"\"))
                {
                    m_offlineLocation += @"\";
                }

                if (!File.Exists(m_offlineLocation + BASE_ADDRESS))
                {
                    //when the offline help does not exist, open Help_Information.htm.
                    helpStr = PathExtension.GetExecutingAssemblyDirectory() + @"\Help\Help_Information.htm";

                }
                else if (!string.IsNullOrEmpty(helpId))
                {
                    // Example: empty prefix, location C:\Help\, id " Open.htm " and domain id D
                    // give C:\Help\contexthelp\Open_D.htm.
                    helpStr = m_offlinePrefix + m_offlineLocation +
                                   GetLocalSuffixWithHelpId(helpId);
                }
                else if (!string.IsNullOrEmpty(searchString))
                {
                    helpStr = m_offlinePrefix + m_offlineLocation +
                           GetLocalSuffixWithSearchString(searchString);
                    // Only this case is started through the browser executable, with the whole
                    // string passed as its argument.
                    isLocalSearch = true;
                }
                else
                {
                    helpStr = m_offlinePrefix + m_offlineLocation;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(helpId))
                {
                    helpStr = m_onlinePrefix + m_onlineLocation +
                                   GetSuffixWithHelpId(helpId);
                }
                else if (!string.IsNullOrEmpty(searchString))
                {
                    helpStr = m_onlinePrefix + m_onlineLocation +
                           GetSuffixWithSearchString(searchString);
                }
                else
                {
                    helpStr = m_onlinePrefix + m_onlineLocation +
                           GetSuffixWithHelpId("NoHelpId");
                }
            }

            ShowHelpStr(helpStr, isLocalSearch);
        }

        private string GetLocalSuffixWithSearchString(string searchString)
        {
            // Example: search "jalvirex" gives "index.html?query=jalvirex". The text is not URL-encoded.
            return BASE_ADDRESS + "?query=" + searchString;
        }

        private string GetLocalSuffixWithHelpId(string helpId)
        {
            return @"contexthelp\" + GetNormalizedHelpId(helpId) + HTM_SUFFIX;
        }

        /// <summary>
        /// Example: product "jalvirex", language "enu" and search "open file" give
        /// "view/JALVIREX/ENU/?query=open file"; the search text is not encoded.
        /// </summary>
        private string GetSuffixWithSearchString(string searchString)
        {
            return string.Format(@"view/{0}/{1}/?query={2}",
                        m_helpProductName.ToUpper(), m_currentLanguage.ToUpper(), searchString);
        }

        private string GetSuffixWithHelpId(string helpId)
        {
            // Example: product "jalvirex", language "enu", id "Open" and no domain id give
            // "view/JALVIREX/ENU/?contextId=Open".
            return string.Format(@"view/{0}/{1}/?contextId={2}", m_helpProductName.ToUpper(),
                         m_currentLanguage.ToUpper(), GetNormalizedHelpId(helpId));
        }

        /// <summary>
        /// Trims the id, drops one trailing .htm in any case, then appends _ and the domain id when
        /// one is set; for example " Open.HTM " with domain id D becomes Open_D.
        /// </summary>
        private string GetNormalizedHelpId(string helpId)
        {
            var strBaseId = helpId.Trim();
            if (strBaseId.EndsWith(HTM_SUFFIX, StringComparison.CurrentCultureIgnoreCase))
            {
                //remove .htm
                strBaseId = strBaseId.Remove(strBaseId.Length - 4, 4);
            }

            if (!string.IsNullOrEmpty(HelpDomainId))
            {
                strBaseId = strBaseId + @"_" + HelpDomainId;
            }
            return strBaseId;
        }

        /// <summary>
        /// Throws FileNotFoundException when the file is missing. Each URL element overwrites the
        /// fields, so with several the last one wins, and any attribute it lacks becomes null.
        /// </summary>
        private void ReadHelpRedirectionConfig()
        {
            string filePath = PathExtension.GetExecutingAssemblyDirectory() + @"\Help\HelpRedirection.xml";
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(filePath);
            }

            using (XmlTextReader textReader = new XmlTextReader(filePath))
            {
                // A null resolver stops the reader from fetching external DTDs or entities.
                textReader.XmlResolver = null;
                while (textReader.Read())
                {
                    if ((XmlNodeType.Element == textReader.NodeType) && ("URL" == textReader.Name))
                    {
                        m_useOnline = true;
                        m_onlinePrefix = textReader.GetAttribute("OnlinePrefix");
                        m_onlineLocation = textReader.GetAttribute("OnlineLocation");
                        m_offlinePrefix = textReader.GetAttribute("OfflinePrefix");
                        m_offlineLocation = textReader.GetAttribute("OfflineLocation");
                        m_currentLanguage = textReader.GetAttribute("Language");
                        if (HelpDomainId == null)
                            HelpDomainId = textReader.GetAttribute("DomainId");
                    }
                }
            }
            m_loadRedirectionConfig = true;
        }

        /// <summary>
        /// Resolves a fixed help host name and returns true when the first address's text is longer
        /// than six characters. Any exception, including one from an empty address list, gives
        /// false.
        /// </summary>
        private bool IsNetConnection()
        {
            try
            {
                var isConnected = Dns.GetHostAddresses(@"wikihelp.autodesk.com")[0].ToString().Length > 6;
                if (isConnected)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A local search starts the browser executable with helpStr wrapped in quotes, and inner
        /// quotes become %22 so the argument stays one token. Any other string is started directly
        /// as the file name.
        /// </summary>
        private void ShowHelpStr(string helpStr, bool isLocalSearch)
        {
            System.Diagnostics.Process p = new System.Diagnostics.Process();

            if (isLocalSearch)
            {
                p.StartInfo.FileName = m_htmlfileShellPath;
                p.StartInfo.Arguments = "\"" + helpStr.Replace("\"", "%22") + "\"";
                p.Start();
            }
            else
            {
                p.StartInfo.FileName = helpStr;
                p.Start();
            }
        }

        /// <summary>
        /// Reads the ProgId of the user's http association, then the open command for that ProgId.
        /// Example: the command "C:\B\b.exe" -url "%1" splits on quotes into "", C:\B\b.exe, " -url
        /// ", %1 and "", and the second piece is kept. Errors are swallowed.
        /// </summary>
        private void GetDefaultBrowser()
        {
            try
            {
                object progID = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice", "Progid", null);

                //Get the default browser with progID
                object defaultBrowser = Registry.GetValue($@"HKEY_CLASSES_ROOT\{progID}\shell\open\command", null, null);

                //Get the exe path from the full browser path
                if (defaultBrowser != null)
                {
                    string[] tmpPaths = defaultBrowser.ToString().Split('"');
                    foreach (string tmpPath in tmpPaths)
                    {
                        if (tmpPath.EndsWith(@".exe"))
                        {
                            //Set the default browser path.
                            m_htmlfileShellPath = tmpPaths[1];
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private string GetCurrentLanguageVersion()
        {
            string language = string.Empty;
            if (!string.IsNullOrEmpty(language))
                return language;
            return @"enu";
        }
    }
}

/*
 * Decides whether a message belongs to one tab. It holds the tab's process, the defined tab it
 * serves if any, and an optional map from process name to a category list. The constructor works
 * out, for each listed process, whether its list excludes or includes categories. AcceptMessage
 * first requires the message's source, live or file, to match the tab's process. It then matches
 * the process exactly or by name and machine, and, when a filter map was given, checks the
 * category of Message objects against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataManagement.Common.Messaging.Viewer
{
    internal class MessagesDataModelContext
    {
        ProcessInfo m_procInfo;
        /// <summary>
        /// Replaced by the caller's dictionary when one with entries is passed, so key comparison
        /// then follows that dictionary's comparer. Otherwise it stays empty and ignores case.
        /// </summary>
        Dictionary<string, List<string> > m_procNamesAndCats = new Dictionary<string,List<string>>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps each process name to true when its list is an exclusion list. It is filled only for
        /// processes whose list has at least one entry, and it uses the default case-sensitive
        /// comparer.
        /// </summary>
        Dictionary<string, bool> m_procNamesToNegFiltering = new Dictionary<string, bool>();

        public MessagesDataModelContext(ProcessInfo procInfo, bool acceptSameAppNameAndMachine, Dictionary<string, List<string>> processNamesAndCats_filter, DefinedTabDataModelContext msgDMCtxt)
        {
            m_procInfo = procInfo;
            DefinedTabDataModelContext = msgDMCtxt;
            if (m_procInfo != null)
            {
                Name = m_procInfo.Name;
                Machine = m_procInfo.Machine;
            }
            else 
            {
                Name = string.Empty;
                Machine = string.Empty;
            }
            AcceptSameAppNameAndMachine = acceptSameAppNameAndMachine;
            // A null or empty filter leaves ApplyFilters false, so AcceptMessage then does no
            // category check.
            if (processNamesAndCats_filter != null && processNamesAndCats_filter.Count > 0)
            {
                m_procNamesAndCats = processNamesAndCats_filter;
                foreach (KeyValuePair<string, List<string>> ent in m_procNamesAndCats)
                {
                    if (ent.Value != null && ent.Value.Count > 0)
                    {
                        // Only the first entry decides the mode. A list such as -Debug, -Trace is
                        // taken as exclusions; a list such as Info, Warn is taken as inclusions.
                        if (ent.Value[0].StartsWith("-"))
                        {
                            m_procNamesToNegFiltering.Add(ent.Key, true);
                        }
                        else
                        {
                            m_procNamesToNegFiltering.Add(ent.Key, false);
                        }
                    }
                    
                }
                ApplyFilters = (m_procNamesAndCats != null && m_procNamesAndCats.Count > 0);
            }
        }
        bool ApplyFilters { get; set; }
        public DefinedTabDataModelContext DefinedTabDataModelContext { get; private set; }
        public ProcessInfo ProcessInfo { get { return m_procInfo; } }
        /// <summary>
        /// Defined tabs show their configured name. Other tabs show Name, which the manager may
        /// have replaced with a view configuration name.
        /// </summary>
        public string TabName { get { return (DefinedTabDataModelContext != null) ? DefinedTabDataModelContext.TabName : Name; } }
        public string Name { get; internal set; }
        public string Machine { get; internal set; }
        /// <summary>
        /// Compared, ignoring case, with the message process's own name-and-machine id when
        /// AcceptSameAppNameAndMachine is set.
        /// </summary>
        string NameAndMachineId { get { return Name + "+" + Machine; } }
        bool AcceptSameAppNameAndMachine { get; set; }
        public Dictionary<string, List<string>> DefinedTabProcessCfg { get { return m_procNamesAndCats; } }

        /// <summary>
        /// Returns false for a null message. It also returns false for a context with no process,
        /// such as the template contexts built from defined-tab settings.
        /// </summary>
        public bool AcceptMessage(MessageBase message)
        {
            if (message == null || m_procInfo == null)
            {
                return false;
            }

            bool acceptMessage = false;
            // A live tab never takes messages read from a file, and a file tab never takes live
            // ones.
            if ((m_procInfo != null && m_procInfo.ViewContext.IsFromFile) != message.Process.ViewContext.IsFromFile)
            {
                return false;
            }
            // File messages need the same file name, ignoring case, and an equal ProcessInfo. No
            // category filter is applied to them.
            if (message.Process.ViewContext.IsFromFile)
            {
                if (m_procInfo != null
                    && m_procInfo.ViewContext.IsFromFile
                    && string.Compare(m_procInfo.ViewContext.FromFileName, message.Process.ViewContext.FromFileName, true) == 0)
                {
                    acceptMessage = m_procInfo.Equals(message.Process);
                }
            }
            else
            {
                // When set, any process with the same name and machine shares this tab. Otherwise
                // only an equal ProcessInfo matches.
                if (this.AcceptSameAppNameAndMachine)
                {
                    acceptMessage = this.NameAndMachineId.Equals(message.Process.NameAndMachineId, StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    acceptMessage = m_procInfo.Equals(message.Process);
                }
                if (acceptMessage && this.ApplyFilters)
                {
                    // Only Message objects carry a category, so other MessageBase kinds pass
                    // without filtering.
                    Message msgAsCorrType = message as Message;
                    if (msgAsCorrType != null)
                    {
                        // From here a message is accepted only if a category list allows it. A
                        // process with no entry in the map, or with an empty list, gets no Message
                        // accepted.
                        acceptMessage = false;
                        List<string> cats = null;
                        if (m_procNamesAndCats.TryGetValue(message.Process.Name, out cats)
                            && cats != null && cats.Count > 0)
                        {
                            string cat = msgAsCorrType.Category;
                            // Exclusion entries keep their leading minus, so the category is
                            // prefixed before the lookup. Example: with list -Debug, -Trace,
                            // category Debug becomes -Debug, is found, and the message is refused.
                            // Category Info becomes -Info, is not found, and is accepted.
                            if (m_procNamesToNegFiltering[message.Process.Name])
                            {
                                cat = "-" + cat;
                                if (!cats.Contains(cat, StringComparer.OrdinalIgnoreCase))
                                {
                                    acceptMessage = true;
                                }
                            }
                            else
                            {
                                // In an inclusion list the category must appear, compared
                                // ordinally and ignoring case.
                                if (cats.Contains(cat, StringComparer.OrdinalIgnoreCase))
                                {
                                    acceptMessage = true;
                                }
                            }
                        }
                    }
                }
            }

            return acceptMessage;
        }
    }
}

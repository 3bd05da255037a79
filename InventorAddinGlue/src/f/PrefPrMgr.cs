/*
 * Maps each ManagedPreferences.Prompts value to its PromptDefinition and keeps PromptService
 * registrations in step with that map. Instance() creates the shared manager once and calls
 * InitializePromptManager on it.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Library;

namespace f
{
    partial class PrefPrMgr
    {
        static PrefPrMgr m_PrefPrMgr = null;

        Dictionary<int, PromptDefinition> m_promptDefs;
        EdmSecurityWrapper.EStatus m_eStatus = EdmSecurityWrapper.EStatus.kSuccess;

        /// <summary>
        /// Recreates the map on demand if it is ever null, so lookups never hit a null dictionary.
        /// </summary>
        Dictionary<int, PromptDefinition> PromptDef()
        {
            if (m_promptDefs == null)
            {
                m_promptDefs = new Dictionary<int, PromptDefinition>();
            }
            return m_promptDefs;
        }

        public PrefPrMgr() 
        {
            m_promptDefs = new Dictionary<int, PromptDefinition>();
            m_eStatus = EdmSecurityWrapper.EStatus.kSuccess;
        }

        public PromptDefinition GetPromptDef(ManagedPreferences.Prompts ePrompt)
        {
            PromptDefinition pPromptDef = null;
            
            if (!PromptDef().TryGetValue((int)ePrompt, out pPromptDef))
            {
                return null;
            }

            return pPromptDef;
        }

        /// <summary>
        /// Replaces any previous definition for the prompt by unregistering the old one first, then
        /// registers the new one and stores it. Calling twice for one prompt therefore leaves only
        /// the second definition registered.
        /// </summary>
        public void SetPromptDef(ManagedPreferences.Prompts ePrompt, PromptDefinition promptDef)
        {
            PromptDefinition pOldDef = null;
            if (PromptDef().TryGetValue((int)ePrompt, out pOldDef))
            {
                PromptService.UnregisterPrompt(pOldDef);
            }
            PromptService.RegisterPrompt(promptDef, true);
            PromptDef()[(int)ePrompt] = promptDef;
        }

        /// <summary>
        /// Another manager can still be built through the public constructor, but without the
        /// initialization this method performs.
        /// </summary>
        public static PrefPrMgr Instance() 
        {
            if (m_PrefPrMgr == null)
            {
                m_PrefPrMgr = new PrefPrMgr();
                m_PrefPrMgr.InitializePromptManager();
            }
            return m_PrefPrMgr;
        }
    }
}

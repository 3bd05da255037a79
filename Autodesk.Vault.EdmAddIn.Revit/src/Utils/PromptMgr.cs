using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

namespace Autodesk.Vault.EdmAddIn.Revit.Utils
{
    /// <summary>
    /// The add-in's prompts ("don't show again" questions) that the framework's prompt service
    /// keeps answers for: registered once at start-up. The add-in asks its questions with plain
    /// dialogs, so it defines none of its own yet.
    /// </summary>
    internal class PromptMgr
    {
        private static readonly PromptMgr s_instance = new PromptMgr();
        private readonly List<PromptDefinition> m_prompts = new List<PromptDefinition>();

        public static PromptMgr Instance
        {
            get { return s_instance; }
        }

        public void RegisterPrompts()
        {
            foreach (PromptDefinition prompt in m_prompts)
                Autodesk.DataManagement.Client.Framework.Forms.Library.PromptService.RegisterPrompt(prompt, false);
        }
    }
}

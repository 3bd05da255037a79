using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

namespace Connectivity.Explorer.DocumentPS.Admin
{
    /// <summary> The prompts of the lifecycle administration, registered with the prompt service on first use. </summary>
    internal static class PromptIds
    {
        /// <summary> Asked before a saved lifecycle definition goes back from inherited file security to its own. </summary>
        public static readonly PromptDefinition ChangeDefinitionSecurityPrompt = new PromptDefinition(
            "LifecycleDefinition_ChangeSecurity_PromptId",
            "Changing the security of this lifecycle definition affects the files that use it. Do you want to keep the current security?",
            "Lifecycle Definition",
            PromptStyle.YesNo,
            PromptAnswer.Yes,
            "Lifecycle Definition",
            PromptAnswer.No,
            PromptInstruction.AlwaysPrompt);

        static PromptIds()
        {
            Library.PromptService.RegisterPrompt(ChangeDefinitionSecurityPrompt, false);
        }
    }
}

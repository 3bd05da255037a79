using Autodesk.DataManagement.Client.Framework;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Foundation;

namespace Connectivity.Explorer.DocumentPS
{
    #region RemoveBOMRowPromptUtil
    /// <summary>
    /// The static constructor registers the prompt once, the first time any member is touched;
    /// Initialize is empty and exists only to trigger that.
    /// </summary>
    public static class RemoveBOMRowPromptUtil
    {
        /// <summary>
        /// Registers the Remove BOM Row prompt.
        /// </summary>
        static RemoveBOMRowPromptUtil()
        {
            RemoveBOMRowPromptDef = new PromptDefinition(
                    "Remove_BOM_Row_PromptId", //// Unique id for this prompt
                     Resource.RemoveBOMRow_Prompt_Content, //// Message body
                     Resource.RemoveBOMRow_Prompt_Command, //// Prompt title => show what user going to do
                    PromptStyle.Prompt_Question, //// prompt style => show what kind of msg this dialog will show, informationmation or question? 
                    PromptAnswer.Option_1, //// default answer => the default answer when user didn't select anything
                    ExplorerApp.Application.Title, //// default title => the application's title 
                    PromptAnswer.Option_2, //// default button option => which button will be chose as default button to response Enter key, Alt keys
                    PromptInstruction.VisualAndFlash //// instructional method
                    );

            // Registration happens in the type initializer, so the definition must be fully built
            // before this call and is never registered twice per process.
            PromptService.RegisterPrompt(RemoveBOMRowPromptDef, false);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Initialize() { }

        /// <summary>
        /// Gets the definition of the Remove BOM Row prompt
        /// </summary>
        public static PromptDefinition RemoveBOMRowPromptDef { get; private set; }

        /// <summary>
        /// Prompts the remove bom rows.
        /// </summary>
        /// <param name="numRows">The num rows.</param>
        /// <returns></returns>
        public static bool PromptRemoveBOMRows(int numRows)
        {
            // With zero rows there is nothing to confirm, so the user is not asked and the caller
            // is told not to proceed.
            if (numRows == 0)
            {
                return false;
            }

            // The row count is passed as the prompt argument; only Option_1 counts as consent,
            // which matches the definition's default answer.
            return Library.GetAnswer(RemoveBOMRowPromptDef, numRows.ToString()) == PromptAnswer.Option_1;
        }

    }
    #endregion
}

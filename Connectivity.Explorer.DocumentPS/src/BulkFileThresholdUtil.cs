using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

using Connectivity.Explorer.Framework;
using Connectivity.Request.Document;
using Connectivity.Request.Document.Request.KnowledgeVault;
using Connectivity.Services.Document;
using Connectivity.Application.VaultBase;
using Connectivity.Common;

namespace Connectivity.Explorer.DocumentPS
{
    /// <summary>
    /// Holds server-side bulk file limits in a static cache and checks file counts for bulk actions
    /// against them; a cached zero means the value has not been fetched yet.
    /// </summary>
    public static class BulkFileThresholdUtil
    {

        /// <summary>
        /// Registers the prompt once per process so it can be answered through the shared prompt
        /// service.
        /// </summary>
        static BulkFileThresholdUtil()
        {
            BulkFileThreshold_ProcessCheckPrompt =
                new PromptDefinition("BulkFileThreshold_ProcessCheck_PromptId",
                                     Resource.BulkFileThresholdWaring_Prompt_Content,
                                     Resource.BulkFileThresholdWaring_ProcessPrompt_Text,
                                     Autodesk.DataManagement.Client.Framework.Forms.Currency.PromptStyle.Question,
                                     PromptAnswer.Yes,
                                     ExplorerApp.Application.Title,
                                     PromptAnswer.No,
                                     PromptInstruction.DefaultAnswerOnLogic);

            PromptService.RegisterPrompt(BulkFileThreshold_ProcessCheckPrompt, false);

            // Restrictions are added after registration; both make No the forced answer when the
            // prompt is set to ask or to warn.
            BulkFileThreshold_ProcessCheckPrompt.AddRestriction(new PromptRestriction(PromptAnswer.No,
                                                            PromptInstruction.PromptForAnswer));
            BulkFileThreshold_ProcessCheckPrompt.AddRestriction(new PromptRestriction(PromptAnswer.No,
                                                            PromptInstruction.PromptWithWarningButtons));
        }

        public static void Initialize()
        {
        }

        /// <summary>
        /// The maximum bulk file threshold number stored on server.
        /// </summary>
        public static uint MaximumThreshold
        {
            get
            {
                // A uint is never negative, so this is a zero test: zero stands for "not fetched",
                // and a server value of zero makes every read go back to the server.
                if (m_maxNum <= 0)
                {
                    // One request fills both limits, so reading one property also primes the
                    // other.
                    BulkFileThreshold bulkFileThrehold = GetBulkFileThresholdRequestWrapper();
                    m_maxNum = bulkFileThrehold.MaximumThreshold;
                    m_warningNum = bulkFileThrehold.WarningThreshold;
                }
                return m_maxNum;
            }
        }

        /// <summary>
        /// The warning bulk file threshold number stored on server.
        /// </summary>
        public static uint WarningThreshold
        {
            get
            {
                if (m_warningNum <= 0)
                {
                    BulkFileThreshold bulkFileThrehold = GetBulkFileThresholdRequestWrapper();
                    m_maxNum = bulkFileThrehold.MaximumThreshold;
                    m_warningNum = bulkFileThrehold.WarningThreshold;
                }
                return m_warningNum;
            }
        }

        /// <summary>
        /// The prompt for checking the file count being processed does not exceed the bulk file threshold.
        /// </summary>
        public static PromptDefinition BulkFileThreshold_ProcessCheckPrompt { get; private set; }

        /// <summary>
        /// Check whether the number of files to be processed is exceed the bulk file threshold.
        /// Display error message if exceeds maximum threshold.
        /// Display dialog to ask user's decision if exceeds warning threshold only.
        /// </summary>
        /// <param name="filesCount"> number of files to process.</param>
        /// <returns> True if continue; false if cancel.</returns>
        public static bool CheckBulkFileThresholdWhenProcessFiles(int filesCount)
        {
            // The ">= 0" part is always true for a uint; only the count comparison decides, and a
            // negative filesCount converts to a large value when compared with uint.
            if (filesCount > MaximumThreshold && MaximumThreshold >= 0)
            {
                // The maximum limit is checked first, so a count over both limits gets the error
                // and no question.
                Library.ShowError(string.Format(Resource.BulkFileMaximumThresholdPrompt, MaximumThreshold.ToString()), ExplorerApp.Application.Title);
                return false;
            }
            else if (filesCount > WarningThreshold && WarningThreshold >= 0)
            {
                // The warning limit goes in as the single format argument of the prompt text.
                PromptAnswer result = Library.GetAnswer(BulkFileThreshold_ProcessCheckPrompt, new object[] { WarningThreshold.ToString() }, null);
                // Only Yes or OK continue; No, Cancel or any other answer stops the action.
                if ((result == PromptAnswer.Yes) || (result == PromptAnswer.OK)) return true; else return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Clear bulk file threshold number cache.
        /// </summary>
        public static void ClearThresholdCache()
        {
            // Zero is the "not fetched" marker, so the next property read goes back to the server.
            m_maxNum = 0;
            m_warningNum = 0;
        }

        /// <summary>
        /// Refresh bulk file threshold number cache.
        /// </summary>
        public static void RefreshThresholdCache()
        {
            // Fetches at once instead of waiting for the next property read, so the network call
            // happens here.
            ClearThresholdCache();
            BulkFileThreshold bft = GetBulkFileThresholdRequestWrapper();
            m_maxNum = bft.MaximumThreshold;
            m_warningNum = bft.WarningThreshold;
        }

        private static BulkFileThreshold GetBulkFileThresholdRequestWrapper()
        {
            // Runs synchronously on the current connection; the properties above depend on Result
            // being filled when Execute returns.
            GetBulkFileThreshold req = new GetBulkFileThreshold(ConnectionManager.Instance.Connection);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(req);

            return req.Result;
        }
        

        private static uint m_maxNum = 0;
        private static uint m_warningNum = 0;        
    }
}

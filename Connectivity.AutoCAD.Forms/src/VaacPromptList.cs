/*
 * Keeps one table of prompts per instance, keyed by an integer prompt id and holding a VaacPrompt
 * with its string identifier and enabled flag. AddPrompt must run for an id before any status
 * call, because those calls read the entry without checking that it exists. Disabling a prompt
 * keeps its entry and only clears the flag, so it can be re-enabled later with SetPromptStatus.
 */
using System.Collections;

namespace Connectivity.AutoCAD.Forms {
    public partial class VaacPromptList
    {
        /// <summary>
        /// Per instance, so each VaacPromptList keeps its own prompts.
        /// </summary>
        Hashtable m_VaacPromptsMap;
        public VaacPromptList()
        {
            m_VaacPromptsMap = new Hashtable();          
        }

        public Hashtable PromptsMap
        {
            get
            {
                return m_VaacPromptsMap;
            }
        }

        /// <summary>
        /// Turns a VaacPromptList.Prompts value into its string identifier and stores a new enabled
        /// prompt under that id. An id outside the listed cases gets the identifier " ".
        /// Hashtable.Add throws ArgumentException if the id is already present, so each id can be
        /// added only once.
        /// </summary>
        public void AddPrompt(int promptId)
        {
            string stringId;

            switch (promptId) {
                case (int)VaacPromptList.Prompts.PROMPT_AUTO_CHECKIN_ACTIVE_FILE:
                    stringId = "autoCheckinActiveFile";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_AUTO_CHECKIN_NON_ACTIVE_FILE:
                    stringId = "autoCheckinNonActiveFile";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_CHECK_OUT_PROPERTIES:
                    stringId = "checkOutProperties";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_SAVING_NOT_CHECKED_OUT:
                    stringId = "notCheckedOutTitle";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_OPEN_FROM_VAULT_NOT_CHECKED_OUT:
                    stringId = "openFromVaultnotCheckedOut";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_DOWN_FILE_OVERWRITE_CHECKED_OUT_FILE:
                    stringId = "downloadFileOverwriteCheckedOutFile";
                    break;
                
                 case (int)VaacPromptList.Prompts.PROMPT_UNDO_CHECKOUT_GET_LATEST:
                    stringId = "undoCheckOutGetLatest";
                    break;
                
                case (int)VaacPromptList.Prompts.PROMPT_CHECKOUT_GET_LATEST:
                    stringId = "checkOutGetLatest";
                    break;                

                case (int)VaacPromptList.Prompts.PROMPT_CHECK_OUT_FOR_EDIT:
                    stringId = "checkOutForEdit";
                    break;

                 case (int)VaacPromptList.Prompts.PROMPT_GET_OLDER_VERSION:
                    stringId = "getOlderVersion";
                    break;

                 case (int)VaacPromptList.Prompts.PROMPT_CHK_OUT_OLDER_VERSION:
                    stringId = "checkOutOlderVersion";
                    break;

                 case (int)VaacPromptList.Prompts.PROMPT_CHK_OUT_OVERWRITE_NEWER:
                    stringId = "checkOutOverwriteNewer";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_GET_OVERWRITE_NEWER:
                    stringId = "getOverwriteNewer";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_CHECKIN_ON_CLOSE:
                    stringId = "checkInOnCloseTitle";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_FILES_NOT_SAVED:
                    stringId = "filesNotSavedMessage";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_DELETE_WORKING_COPY: 
                    stringId = "deleteWorkingCopy";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_DELETE_WORKING_COPY_AND_IT_CHILDREN:
                    stringId = "deleteWorkingCopyAndItsChildren";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_DELETE_WORKING_COPY_AND_IT_CHILDREN_FOLDER:
                    stringId = "deleteWorkingCopyAndItsChildren_folderCheckin";
                    break;

                case (int)VaacPromptList.Prompts.PROMPT_RELOAD_WITH_UNSAVED_EDITS: 
                    stringId = "reloadWithUnsavedEdits";
                    break;
                
                case (int)VaacPromptList.Prompts.PROMPT_DOWNLOAD_REMOTE_FILE:
                    stringId = "downloadRemoteFileMessage";
                    break;
                
                default :
                    stringId = " ";
                    break;
            }
     
            // The int key is boxed; later lookups with an equal int still match because boxed
            // integers compare by value.
            m_VaacPromptsMap.Add(promptId, new VaacPrompt(stringId, true));
        }

        /// <summary>
        /// Only sets the prompt's flag to false and leaves its entry in the table. For an id never
        /// added, the indexer returns null and the property access throws NullReferenceException.
        /// </summary>
        public void RemovePrompt(int promptId)
        {
           
           ((VaacPrompt)m_VaacPromptsMap[promptId]).PromptStatus = false;
            
        }

        /// <summary>
        /// An id that was never added throws NullReferenceException instead of returning a default.
        /// </summary>
        public bool GetPromptStatus(int promptId)
        {
            return ((VaacPrompt) m_VaacPromptsMap[promptId]).PromptStatus;
        }

        /// <summary>
        /// Needs the id to have been added first, like GetPromptStatus; it can re-enable a prompt
        /// that RemovePrompt turned off.
        /// </summary>
        public void SetPromptStatus(int promptId, bool bValue)
        {
           ((VaacPrompt) m_VaacPromptsMap[promptId]).PromptStatus = bValue;
        }

        /// <summary>
        /// Unlike the status methods, this checks for the key first, so an unknown id returns " ",
        /// the same value AddPrompt gives an unmatched id.
        /// </summary>
        public string GetVaacPromptStrId(int promptId) {
            if (m_VaacPromptsMap.ContainsKey(promptId))
                return ((VaacPrompt)m_VaacPromptsMap[promptId]).strID;
            else
                return " ";
        }
    }
}

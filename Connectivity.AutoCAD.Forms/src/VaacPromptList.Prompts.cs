/*
 * Adds a nested Prompts enum to the partial VaacPromptList class, with one member per prompt.
 */
namespace Connectivity.AutoCAD.Forms {
    public partial class VaacPromptList
    {
        /// <summary> The add-in's prompt ids, as the host passes them to AddPrompt. </summary>
        public enum Prompts
        {
            /// <summary>
            /// No member sets a value, so the ids run from 0 here up to 19 at
            /// PROMPT_DOWNLOAD_REMOTE_FILE; inserting or reordering members shifts every later
            /// number.
            /// </summary>
            PROMPT_AUTO_CHECKIN_ACTIVE_FILE,
            PROMPT_AUTO_CHECKIN_NON_ACTIVE_FILE,
            PROMPT_CHECK_OUT_PROPERTIES,
            PROMPT_SAVING_NOT_CHECKED_OUT,
            PROMPT_OPEN_FROM_VAULT_NOT_CHECKED_OUT,
            PROMPT_DOWN_FILE_OVERWRITE_CHECKED_OUT_FILE,
            PROMPT_UNDO_CHECKOUT_GET_LATEST,
            PROMPT_CHECKOUT_GET_LATEST,
            PROMPT_CHECK_OUT_FOR_EDIT,
            PROMPT_GET_OLDER_VERSION,
            PROMPT_CHK_OUT_OLDER_VERSION,
            PROMPT_CHK_OUT_OVERWRITE_NEWER,
            PROMPT_GET_OVERWRITE_NEWER,
            PROMPT_CHECKIN_ON_CLOSE,
            PROMPT_FILES_NOT_SAVED,
            PROMPT_DELETE_WORKING_COPY,
            PROMPT_DELETE_WORKING_COPY_AND_IT_CHILDREN,
            PROMPT_DELETE_WORKING_COPY_AND_IT_CHILDREN_FOLDER,
            PROMPT_RELOAD_WITH_UNSAVED_EDITS,
            PROMPT_DOWNLOAD_REMOTE_FILE
        }
    }
}

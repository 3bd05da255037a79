/*
 * Keeps a static catalog of prompt definitions keyed by integer IDs and mirrors additions into the
 * framework's PromptService. The nested Prompts class builds each predefined PromptDefinition from
 * localized resource strings on first access and caches it. ReCreate empties the catalog and
 * raises InitPromptManagerPrompts so that subscribers can add definitions again through
 * AddPromptItem. Lookups by ID return a placeholder or null when the ID is absent. A set of static
 * flags holds display settings that every caller shares.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Dialogs;
using VDF = Autodesk.DataManagement.Client.Framework;
using Connectivity.Common;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;

namespace Connectivity.AutoCAD.Forms
{
    public class ACADAddInPromptManager
    {
        /// <summary>
        /// The catalog shared by all callers. AddPromptItem writes only when the key is absent, so
        /// the first definition stored for an ID stays until RemovePromptItem or ReCreate clears
        /// it.
        /// </summary>
        private static Dictionary<int, PromptDefinition> m_PromptsMapByInt = new Dictionary<int, PromptDefinition>();
        /// <summary>
        /// These flags are only stored and returned through their properties; nothing in this class
        /// branches on them. Property prompts and check-in on drawing close default to on, while
        /// revision support, the in-ACE flag and auto check-in default to off.
        /// </summary>
        private static bool m_supportRevision = false;
        private static bool m_inAce = false;
        private static bool m_bShowPropertyPrompts = true;
        private static bool m_bShowCheckInOnDrawingClose = true;
        private static bool m_bShowAutoCheckin = false;
        /// <summary>
        /// Supplies the localized texts for all Prompts getters except PromptUpdateProperties.
        /// Being a static initializer of the outer class, it is ready before any nested getter
        /// reads it.
        /// </summary>
        private static ResourceUtil m_resourceUtil = new ResourceUtil("Connectivity.AutoCAD.Forms.Resource", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Each property builds its definition on the first read and returns that same instance
        /// afterward. This keeps reference identity stable for the Contains checks against
        /// PromptService. In every definition except PromptUpdateProperties, the string ID equals
        /// the resource key used for the message text.
        /// </summary>
        public static class Prompts
        {
            private static PromptDefinition _checkOutOlderVersion;
            private static PromptDefinition _aceAutoCheckInActiveFile;
            private static PromptDefinition _aceAutoCheckInNonActiveFile;
            private static PromptDefinition _deleteWorkingCopyFiles;
            private static PromptDefinition _checkOutGetLatest;
            private static PromptDefinition _checkOutForEditXref;
            private static PromptDefinition _checkOutOverWriteNewer;
            private static PromptDefinition _undoCheckOutRevertLatest;
            private static PromptDefinition _promptUpdateProperties;

            public static PromptDefinition CheckOutOlderVersion
            {
                get
                {
                    // Only the first read constructs the definition; later reads return the cached
                    // object.
                    if (_checkOutOlderVersion == null)
                    {
                        // Unlike the other definitions, this one passes null where the others pass
                        // a title resource string.
                        _checkOutOlderVersion =
                            new PromptDefinition(
                                "refreshOlder",
                                m_resourceUtil.GetString("refreshOlder"),
                                m_resourceUtil.GetString("checkOutContext"),
                                PromptStyle.Multiple,
                                PromptAnswer.GetLatest,
                                null,
                                PromptAnswer.No,
                                PromptInstruction.ShowAlways);
                    }

                    return _checkOutOlderVersion;
                }
            }

            public static PromptDefinition AceAutoCheckInActiveFile
            {
                get
                {
                    if (_aceAutoCheckInActiveFile == null)
                    {
                        // Uses PromptInstruction.Mute, while the non-active-file variant below
                        // uses ShowAlways even though both share the same context and title
                        // resources.
                        _aceAutoCheckInActiveFile =
                            new PromptDefinition(
                                "autoCheckinActiveFile",
                                m_resourceUtil.GetString("autoCheckinActiveFile"),
                                m_resourceUtil.GetString("autoCheckInContext"),
                                PromptStyle.Multiple,
                                PromptAnswer.Yes,
                                m_resourceUtil.GetString("autoCheckinTitle"),
                                PromptAnswer.No,
                                PromptInstruction.Mute);
                    }

                    return _aceAutoCheckInActiveFile;
                }
            }

            public static PromptDefinition AceAutoCheckInNonActiveFile
            {
                get
                {
                    if (_aceAutoCheckInNonActiveFile == null)
                    {
                        _aceAutoCheckInNonActiveFile =
                            new PromptDefinition(
                                "autoCheckinNonActiveFile",
                                m_resourceUtil.GetString("autoCheckinNonActiveFile"),
                                m_resourceUtil.GetString("autoCheckInContext"),
                                PromptStyle.Multiple,
                                PromptAnswer.Yes,
                                m_resourceUtil.GetString("autoCheckinTitle"),
                                PromptAnswer.No,
                                PromptInstruction.ShowAlways);
                    }

                    return _aceAutoCheckInNonActiveFile;
                }
            }

            public static PromptDefinition DeleteWorkingCopyFiles
            {
                get
                {
                    if (_deleteWorkingCopyFiles == null)
                    {
                        // Flat style, and the same deleteWorkingCopyTitle resource is passed both
                        // as the context argument and as the title.
                        _deleteWorkingCopyFiles =
                            new PromptDefinition(
                                "deleteWorkingCopyAndItsChildren_folderCheckin",
                                m_resourceUtil.GetString("deleteWorkingCopyAndItsChildren_folderCheckin"),
                                m_resourceUtil.GetString("deleteWorkingCopyTitle"),
                                PromptStyle.Flat,
                                PromptAnswer.Yes,
                                m_resourceUtil.GetString("deleteWorkingCopyTitle"),
                                PromptAnswer.No,
                                PromptInstruction.ShowAlways);
                    }

                    return _deleteWorkingCopyFiles;
                }
            }

            public static PromptDefinition CheckOutGetLatest
            {
                get
                {
                    if (_checkOutGetLatest == null)
                    {
                        _checkOutGetLatest =
                            new PromptDefinition(
                                "checkOutGetLatest",
                                m_resourceUtil.GetString("checkOutGetLatest"),
                                m_resourceUtil.GetString("checkOutContext"),
                                PromptStyle.Multiple,
                                PromptAnswer.GetLatest,
                                m_resourceUtil.GetString("checkOutGetLatestTitle"),
                                PromptAnswer.No,
                                PromptInstruction.ShowAlways);
                    }

                    return _checkOutGetLatest;
                }
            }

            public static PromptDefinition CheckOutForEditXref
            {
                get
                {
                    if (_checkOutForEditXref == null)
                    {
                        // The string ID is "checkOutForEdit", not a name with "Xref", so lookups
                        // against PromptService must use that ID.
                        _checkOutForEditXref =
                            new PromptDefinition(
                                "checkOutForEdit",
                                m_resourceUtil.GetString("checkOutForEdit"),
                                m_resourceUtil.GetString("xrefEditContext"),
                                PromptStyle.Multiple,
                                PromptAnswer.GetLatest,
                                m_resourceUtil.GetString("notCheckedOutTitle"),
                                PromptAnswer.No,
                                PromptInstruction.ShowAlways);
                    }

                    return _checkOutForEditXref;
                }
            }

            public static PromptDefinition CheckOutOverWriteNewer
            {
                get
                {
                    if (_checkOutOverWriteNewer == null)
                    {
                        // Continue is the default answer here, where the other check-out prompts
                        // use GetLatest.
                        _checkOutOverWriteNewer =
                            new PromptDefinition(
                                "overwriteNewer",
                                m_resourceUtil.GetString("overwriteNewer"),
                                m_resourceUtil.GetString("checkOutContext"),
                                PromptStyle.Multiple,
                                PromptAnswer.Continue,
                                m_resourceUtil.GetString("overwriteTitle"),
                                PromptAnswer.No,
                                PromptInstruction.ShowAlways);
                    }

                    return _checkOutOverWriteNewer;
                }
            }

            public static PromptDefinition UndoCheckOutRevertLatest
            {
                get
                {
                    if (_undoCheckOutRevertLatest == null)
                    {
                        // The string ID "undoCheckOutGetLatest" differs from the property name,
                        // and the title comes from the confirmFileReplace resource.
                        _undoCheckOutRevertLatest =
                            new PromptDefinition(
                                "undoCheckOutGetLatest",
                                m_resourceUtil.GetString("undoCheckOutGetLatest"),
                                m_resourceUtil.GetString("undoCheckOutContext"),
                                PromptStyle.Multiple,
                                PromptAnswer.GetLatest,
                                m_resourceUtil.GetString("confirmFileReplace"),
                                PromptAnswer.No,
                                PromptInstruction.ShowAlways);
                    }

                    return _undoCheckOutRevertLatest;
                }
            }

            public static PromptDefinition PromptUpdateProperties
            {
                get
                {
                    if (_promptUpdateProperties == null)
                    {
                        // Reads texts from the generated Resource class rather than
                        // m_resourceUtil. The ID "CheckOutProperties" does not match the
                        // checkOutProperties resource key in case.
                        _promptUpdateProperties = new PromptDefinition("CheckOutProperties",
                                                                       Resource.checkOutProperties,
                                                                       Resource.checkOutContext,
                                                                       PromptStyle.Flat,
                                                                       PromptAnswer.Yes,
                                                                       Resource.chkInChkoutPropertiesTitle,
                                                                       PromptAnswer.No,
                                                                       PromptInstruction.ShowAlways);
                    }
                    return _promptUpdateProperties;
                }
            }
        }

        #region Code for displaying the prompts
        /// <summary>
        /// This property and the four after it are plain pass-throughs to the static flags, so a
        /// set from any caller is seen by all others.
        /// </summary>
        public static bool SupportRevision
        {
            get{return m_supportRevision; }
            set{m_supportRevision = value;}
        }

        public static bool IsInAce
        {
            get{return m_inAce; }
            set{m_inAce = value;}
        }

        public static bool ShowPropertyPrompts
        {
            set { m_bShowPropertyPrompts = value; }
            get { return m_bShowPropertyPrompts; }
        }

        public static bool ShowCheckInOnDrawingClose
        {
            set { m_bShowCheckInOnDrawingClose = value; }
            get { return m_bShowCheckInOnDrawingClose; }
        }

        public static bool ShowAutoCheckin
        {
            set { m_bShowAutoCheckin = value; }
            get { return m_bShowAutoCheckin; }
        }

        /// <summary>
        /// Clears the Catelog of all prompts.
        /// </summary>
        public static void ReCreate()
        {
            // reset the list
            m_PromptsMapByInt.Clear();

            // fire the init event
            Init_PromptManagerPrompts(null, EventArgs.Empty);
        }

        /// <summary>
        /// Creates a prompt from an given definition and adds it to the catelog.
        /// </summary>
        /// <param name="PromptId">The enum ID to assign.</param>
        /// <param name="promptDef">The definition to add</param>
        public static void AddPromptItem (int PromptId, PromptDefinition promptDef )
        {
            // Duplicate IDs and null definitions are ignored without error. For example,
            // AddPromptItem(5, a) followed by AddPromptItem(5, b) keeps a, and b is neither stored
            // nor registered.
            if (!m_PromptsMapByInt.ContainsKey(PromptId) && promptDef != null)
            {
                m_PromptsMapByInt[PromptId] = promptDef;
                // The registered list is read first so that a definition already known to
                // PromptService is not registered a second time. Contains compares using the
                // type's default equality.
                IEnumerable<PromptDefinition> prompts = PromptService.GetPromptDefinitions();

                // If not already registered, register it.
                if (!prompts.Contains(promptDef))
                {
                    // Registers the instance just stored in the map (the same object as
                    // promptDef), with false as the second argument.
                    PromptService.RegisterPrompt(m_PromptsMapByInt[PromptId], false);
                }
            }
        }

        /// <summary>
        /// Unregisters prompt.
        /// </summary>
        /// <param name="promptDef">The definition to unregister.</param>
        public static void UnregisterPrompt(PromptDefinition promptDef)
        {
            // Works only on PromptService and leaves m_PromptsMapByInt untouched, so GetPromptDef
            // and GetPromptStrId still return the definition afterward.
            IEnumerable<PromptDefinition> prompts = PromptService.GetPromptDefinitions();

            // Unregisters only a definition that PromptService currently lists; anything else is a
            // no-op.
            if (prompts.Contains(promptDef))
            {
                PromptService.UnregisterPrompt(promptDef);
            }
        }

        /// <summary>
        /// Removes a prompt from the catelog, and from the PromptService
        /// </summary>
        /// <param name="enumID">The enum ID of the prompt to look up.</param>
        public static void RemovePromptItem(int enumID)
        {
            // An unknown ID does nothing.
            if (m_PromptsMapByInt.ContainsKey(enumID))
            {
                // For a known ID, the definition is unregistered from PromptService and then
                // dropped from the map. Unlike UnregisterPrompt above, there is no check that the
                // service currently lists it.
                PromptDefinition promptDef = m_PromptsMapByInt[enumID];

                // remove item from Prompt Map
                // Remove this item from the PromptService if it's there.
                PromptService.UnregisterPrompt(promptDef);
                // After removal the ID is free again, so a later AddPromptItem with it stores and
                // registers a new definition.
                m_PromptsMapByInt.Remove(enumID);
            }
        }

        /// <summary>
        /// Returns the string ID of a given enum.
        /// </summary>
        /// <param name="enumID">The enum ID to looup.</param>
        public static string GetPromptStrId(int enumID)
        {
            // The fallback is a single space, not null or empty. GetPromptStrId(99) with no entry
            // for 99 returns " ", so callers testing for null or empty will not detect a missing
            // ID.
            string strID = " ";
            if (m_PromptsMapByInt.ContainsKey(enumID))
                strID = m_PromptsMapByInt[enumID].PromptId;
            return strID;
        }

        /// <summary>
        /// Returns the definition of a given enum ID.
        /// </summary>
        /// <param name="enumID">The enum ID to lookup.</param>
        public static PromptDefinition GetPromptDef(int enumID)
        {
            // Returns null for an unknown ID, so callers must check the result before use.
            PromptDefinition def = null;
            if (m_PromptsMapByInt.ContainsKey(enumID))
                def = m_PromptsMapByInt[enumID];
            return def;
        }

        #endregion

        #region Events
        /// <summary>
        /// An event to occur when the Catelog is ready and applications can add prompt definitions to the catelog.
        /// </summary>
        public static event EventHandler InitPromptManagerPrompts;
        /// <summary>
        /// Called from ReCreate after the map is cleared. It always passes null as the sender,
        /// whatever sender it receives.
        /// </summary>
        private static void Init_PromptManagerPrompts(object sender, EventArgs e)
        {
            // With no subscribers nothing happens, and after ReCreate the catalog stays empty
            // until something calls AddPromptItem.
            if (InitPromptManagerPrompts != null)
                InitPromptManagerPrompts(null,e);
        }

        /// <summary>
        /// An event to fire to reset all prompts.
        /// </summary>
        public static event EventHandler ShowHidePrompts;
        /// <summary>
        /// Raises ShowHidePrompts with a null sender, and only when at least one handler is
        /// attached.
        /// </summary>
        private static void ShowHide_Prompts(object sender, EventArgs e)
        {
            if (ShowHidePrompts != null)
                ShowHidePrompts(null, e);
        }

        #endregion
    }
}

/*
 * Keeps a static list of prompt definitions and stores each prompt's instruction and last answer
 * as two preferences keyed by the prompt id, then uses them to answer prompts. GetAnswer reads the
 * configuration and returns a stored or default answer when the instruction allows. Otherwise it
 * shows a PromptDialog and writes the user's choice back through SetConfiguration. The definition
 * list and the preference store are shared static state. Registration only decides which prompts
 * ResetConfigurations visits, since GetAnswer works for any definition, registered or not.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Forms.Dialogs;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary>
        /// The registered prompts and their configurations. A configuration (instruction and last
        /// answer) is kept in ApplicationPreferences, category "Prompts", under the prompt's id.
        /// </summary>
        public static class PromptService
        {
            private const string Category = "Prompts";
            /// <summary>
            /// Shared by every caller and kept in registration order, which is the order
            /// ResetConfigurations walks.
            /// </summary>
            private static readonly List<PromptDefinition> s_definitions = new List<PromptDefinition>();

            public static IEnumerable<PromptDefinition> GetPromptDefinitions()
            {
                // Returns a copy, so callers can enumerate it while prompts are registered or
                // unregistered.
                return s_definitions.ToArray();
            }

            /// <summary> With resetConfiguration the stored configuration returns to the definition's. </summary>
            public static void RegisterPrompt(PromptDefinition definition, bool resetConfiguration)
            {
                if (definition == null)
                    throw new ArgumentNullException("definition");
                // A definition already in the list (by List.Contains equality) is not added twice,
                // but the reset below still runs on a repeated call.
                if (!s_definitions.Contains(definition))
                    s_definitions.Add(definition);
                if (resetConfiguration)
                    ResetConfiguration(definition);
            }

            public static void UnregisterPrompt(PromptDefinition definition)
            {
                // Removing a definition that is not in the list does nothing, and its stored
                // preferences are left in place.
                s_definitions.Remove(definition);
            }

            public static PromptConfiguration GetConfiguration(PromptDefinition definition)
            {
                // Keys are the prompt id plus a suffix, e.g. id "P1" gives "P1.Instruction" and
                // "P1.Answer"; DefaultInstruction and PromptAnswer.None are the fallbacks passed
                // to the store.
                return new PromptConfiguration
                {
                    PromptInstruction = ApplicationPreferences.Get(Category, definition.PromptId + ".Instruction", definition.DefaultInstruction),
                    LastAnswer = ApplicationPreferences.Get(Category, definition.PromptId + ".Answer", PromptAnswer.None)
                };
            }

            public static void SetConfiguration(PromptDefinition definition, PromptConfiguration configuration)
            {
                // Both values are written, but nothing here calls ApplicationPreferences.Save.
                ApplicationPreferences.Set(Category, definition.PromptId + ".Instruction", configuration.PromptInstruction);
                ApplicationPreferences.Set(Category, definition.PromptId + ".Answer", configuration.LastAnswer);
            }

            /// <summary> Gives every registered prompt its definition's configuration back; save writes the preferences. </summary>
            public static void ResetConfigurations(bool save)
            {
                foreach (PromptDefinition definition in s_definitions)
                    ResetConfiguration(definition);
                if (save)
                    ApplicationPreferences.Save();
            }

            private static void ResetConfiguration(PromptDefinition definition)
            {
                // Writes null under both keys rather than the definition's own values.
                ApplicationPreferences.Set(Category, definition.PromptId + ".Instruction", null);
                ApplicationPreferences.Set(Category, definition.PromptId + ".Answer", null);
            }
        }

        /// <summary>
        /// Answers a prompt: from its configuration when that says so, else by asking the user, whose
        /// answer is stored (and, with "do not ask again", used from then on).
        /// </summary>
        public static PromptAnswer GetAnswer(PromptDefinition definition, object[] arguments, PromptSyncContext context)
        {
            // A null definition fails here when its PromptId is read.
            PromptConfiguration configuration = PromptService.GetConfiguration(definition);
            switch (configuration.PromptInstruction)
            {
                // With no stored answer (None), UseLastAnswer falls through to the dialog, so the
                // first answer still comes from the user.
                case PromptInstruction.UseLastAnswer:
                    if (configuration.LastAnswer != PromptAnswer.None)
                        return configuration.LastAnswer;
                    break;
                // These three return DefaultAnswer without showing a dialog and without writing
                // the configuration.
                case PromptInstruction.UseDefaultAnswer:
                case PromptInstruction.NeverPrompt:
                case PromptInstruction.Mute:
                    return definition.DefaultAnswer;
            }
            // string.Format runs only when there are arguments; without them the message is shown
            // as is, so any braces in it stay literal.
            string message = arguments == null || arguments.Length == 0 ? definition.Message : string.Format(definition.Message, arguments);
            using (PromptDialog dialog = new PromptDialog(definition, message))
            {
                // The owner is whichever form is active, which may be null when no form of the
                // application has focus.
                dialog.ShowDialog(Form.ActiveForm);
                configuration.LastAnswer = dialog.Answer;
                // A cancelled dialog is still stored as the last answer, but it never switches the
                // prompt to UseLastAnswer, so ticking "do not ask again" and then cancelling still
                // asks next time.
                if (dialog.DoNotAskAgain && dialog.Answer != PromptAnswer.Cancel)
                    configuration.PromptInstruction = PromptInstruction.UseLastAnswer;
            }
            // Reached only after the dialog, and the answer is written even when the instruction
            // stays unchanged.
            PromptService.SetConfiguration(definition, configuration);
            return configuration.LastAnswer;
        }
    }
}

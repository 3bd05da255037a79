/*
 * Shows a modal list with one line per registered prompt, giving its title, or its id when the
 * title is null, and its current instruction from PromptService. Reset clears the configurations
 * through the service and rebuilds the list.
 */
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

namespace Autodesk.DataManagement.Client.Framework.Forms
{
    public static partial class Library
    {
        /// <summary>
        /// Shows the registered prompts with how each is answered; "Reset" makes every prompt ask
        /// again (the definitions' configurations come back and are saved).
        /// </summary>
        public static void ConfigurePrompts(IWin32Window parent)
        {
            // The using block disposes the form and its controls once the dialog closes.
            using (Form dialog = new Form { Text = "Prompts", Width = 500, Height = 350, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                ListBox prompts = new ListBox { Dock = DockStyle.Fill };
                Button reset = new Button { Text = "Reset", Dock = DockStyle.Bottom };
                Button close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                // Rebuilding the whole list keeps it in step with the service after every reset.
                MethodInvoker fill = () =>
                {
                    prompts.Items.Clear();
                    foreach (PromptDefinition definition in PromptService.GetPromptDefinitions())
                        prompts.Items.Add((definition.Title ?? definition.PromptId) + ": " + PromptService.GetConfiguration(definition).PromptInstruction);
                };
                // The list is refilled after the reset so it shows the instructions the reset
                // left.
                reset.Click += (sender, e) => { PromptService.ResetConfigurations(true); fill(); };
                dialog.Controls.Add(prompts);
                dialog.Controls.Add(reset);
                dialog.Controls.Add(close);
                // Enter closes the dialog.
                dialog.AcceptButton = close;
                // The first fill runs before the dialog shows, so it opens with the list already
                // in place.
                fill();
                // This blocks until Close or the window's close box ends the dialog.
                dialog.ShowDialog(parent);
            }
        }
    }
}

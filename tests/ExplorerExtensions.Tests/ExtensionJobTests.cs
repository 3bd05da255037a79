/*
 * Starts the Workgroup application in a UI session, signs in, and waits until the connection and
 * the explorer view exist. It then checks that a menu-defined extension command sits under the
 * Actions menu with the expected labels. Clicking that command must run exactly one PowerShell
 * script, with the expected script text, context variables and diagnostic line. FindMenuItem walks
 * the menu tree depth-first for both lookups. The test exits through the File menu and waits for
 * the application to end before the session is disposed.
 */
using System.Linq;
using System.Management.Automation;
using System.Windows.Forms;
using Common.Powershell;
using Connectivity.Explorer.Framework;
using ExplorerClient.Tests;
using Xunit;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;

namespace ExplorerExtensions.Tests
{
    public class ExtensionJobTests
    {
        /// <summary> The Workgroup window, signed in: the edition loads its plug-ins, the extension runtime among them. </summary>
        private static UiSession WorkgroupWithExtensions()
        {
            UiSession session = UiSession.Run(icon => new Workgroup(icon));
            session.SignInWith("Administrator", "");
            // Both conditions are awaited because the test goes straight on to read items from the
            // explorer form's main menu, which needs the form and its view control in place.
            session.WaitUntil(() => session.App.GetVdfConnection() != null && session.App.ExplorerForm.ViewControl != null);
            return session;
        }

        /// <summary>
        /// Searches depth-first by Name: each item is tested before its drop-down, so a match
        /// higher up wins over a deeper item with the same name. Separators and other non-menu
        /// items are skipped by OfType. It returns null when nothing matches, including for an
        /// empty collection.
        /// </summary>
        private static ToolStripMenuItem FindMenuItem(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                if (item.Name == name)
                    return item;
                ToolStripMenuItem found = FindMenuItem(item.DropDownItems, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void Extension_MenuCommandIsShownAndRunsItsScript()
        {
            using (UiSession session = WorkgroupWithExtensions())
            {
                // The count taken before the click lets Skip(before).Single() isolate the
                // invocation this click caused; the assertion fails if the click caused none or
                // more than one.
                int before = PowerShell.Invocations.Count;
                string[] path = session.OnUi(() =>
                {
                    ToolStripMenuItem actions = (ToolStripMenuItem)session.App.ExplorerForm.MainMenu.Items["ActionsHeader"];
                    ToolStripMenuItem site = FindMenuItem(actions.DropDownItems, "Example.ExplorerExtension.DataStandardMenu");
                    ToolStripMenuItem command = FindMenuItem(site.DropDownItems, "Example.ExplorerExtension.HelloWorld");
                    // The drop-downs are opened so the command is checked along the path a user
                    // would take. Available is turned into text so all three values compare in one
                    // array.
                    actions.ShowDropDown();
                    site.ShowDropDown();
                    return new[] { site.Text, command.Text, command.Available.ToString() };
                });
                Assert.Equal(new[] { "Data Standard", "Hello World", "True" }, path);

                // This search starts from the whole main menu rather than the site found earlier.
                // PerformClick runs inside OnUi, on the UI thread.
                session.OnUi(() => FindMenuItem(session.App.ExplorerForm.MainMenu.Items, "Example.ExplorerExtension.HelloWorld").PerformClick());

                ScriptInvocation run = PowerShell.Invocations.Skip(before).Single();
                Assert.Contains("Hello World from", run.Script);
                Assert.IsAssignableFrom<Autodesk.Connectivity.Explorer.Extensibility.ICommandContext>(run.Variables["vaultContext"]);
                // The script must see one and the same object under both variable names, not two
                // equal copies.
                Assert.Same(run.Variables["myview"], run.Variables["dsCommands"]);
                Assert.Contains("============Executing Hello World", VaultPowerShell.Instance().Diag.Lines);
                // Exiting through the menu and then waiting lets the application close before the
                // using block disposes the session.
                session.ClickMenu("FileHeader", "Vault.Exit");
                session.WaitForExit();
            }
        }
    }
}

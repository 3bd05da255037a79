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
        private const string ExtensionRuntime = "Connectivity.Explorer.ExtensibilityRuntime.VaultApplicationPlugin, Connectivity.Explorer.ExtensibilityRuntime";

        /// <summary>
        /// The Workgroup window with the extension runtime plug-in of its plug-in list. The edition's
        /// Initialize stops at its required DocumentPS plug-in (033, not built), before the optional
        /// ones; the plug-in is loaded here from the edition's type string as Initialize loads it,
        /// and the menus are built again from the merged configuration.
        /// </summary>
        private static UiSession WorkgroupWithExtensions()
        {
            UiSession session = UiSession.RunBehindCheck(icon => new Workgroup(icon));
            session.OnUi(() =>
            {
                IVaultApplicationBasePlugin plugin = (IVaultApplicationBasePlugin)LoadAssembly.LoadVaultApplicationPlugin(new VaultApplicationPluginData(ExtensionRuntime, false));
                plugin.Initialize();
                plugin.LoadComplete();
                session.App.ExplorerForm.BuildMenus();
            });
            return session;
        }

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
                int before = PowerShell.Invocations.Count;
                string[] path = session.OnUi(() =>
                {
                    ToolStripMenuItem actions = (ToolStripMenuItem)session.App.ExplorerForm.MainMenu.Items["ActionsHeader"];
                    ToolStripMenuItem site = FindMenuItem(actions.DropDownItems, "Example.ExplorerExtension.DataStandardMenu");
                    ToolStripMenuItem command = FindMenuItem(site.DropDownItems, "Example.ExplorerExtension.HelloWorld");
                    return new[] { site.Text, command.Text };
                });
                Assert.Equal(new[] { "Data Standard", "Hello World" }, path);

                session.OnUi(() => FindMenuItem(session.App.ExplorerForm.MainMenu.Items, "Example.ExplorerExtension.HelloWorld").PerformClick());

                ScriptInvocation run = PowerShell.Invocations.Skip(before).Single();
                Assert.Contains("Hello World from", run.Script);
                Assert.IsAssignableFrom<Autodesk.Connectivity.Explorer.Extensibility.ICommandContext>(run.Variables["vaultContext"]);
                Assert.Same(run.Variables["myview"], run.Variables["dsCommands"]);
                Assert.Contains("============Executing Hello World", VaultPowerShell.Instance().Diag.Lines);
                session.ClickMenu("FileHeader", "Vault.Exit");
                session.WaitForExit();
            }
        }
    }
}

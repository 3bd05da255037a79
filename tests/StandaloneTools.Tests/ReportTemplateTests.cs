/*
 * Drives the report template utility's MainForm through a scripted list of steps, checking that
 * for each of five report kinds the fields ticked in a new template are ticked again after saving
 * it to an .rdlc file and reopening it. The steps run from a WinForms timer inside
 * Application.Run; a step returns false while the window it needs is not open, and the same step
 * is retried on the next tick. DOCSERVER_DATA is pointed at the temporary folder before the form
 * is created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ReportTemplateAuthoringUtility;
using Xunit;

namespace StandaloneTools.Tests
{
    public class ReportTemplateTests
    {
        static IEnumerable<Control> All(Control root)
        {
            // Depth-first, each control before its children.
            return new[] { root }.Concat(root.Controls.Cast<Control>().SelectMany(All));
        }

        static IEnumerable<ToolStripMenuItem> MenuItems(ToolStripItemCollection items)
        {
            // Flattens nested drop-downs so an item can be found by Name at any depth.
            return items.OfType<ToolStripMenuItem>().SelectMany(m => new[] { m }.Concat(MenuItems(m.DropDownItems)));
        }

        static Form OpenForm(Func<Form, bool> match)
        {
            // LastOrDefault returns the most recently opened matching form.
            return Application.OpenForms.Cast<Form>().LastOrDefault(match);
        }

        /// <summary>Fills the file name of the open file dialog and presses its button.</summary>
        static bool FileDialog(string button, string fileName)
        {
            // A file dialog is recognised as a form with a button carrying the given text and at
            // least one ComboBox.
            Form dialog = OpenForm(f => All(f).OfType<Button>().Any(b => b.Text == button) && All(f).OfType<ComboBox>().Any());
            if (dialog == null)
                return false;
            // Only an exact ComboBox whose style allows typing is used for the file name.
            All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = fileName;
            All(dialog).OfType<Button>().First(b => b.Text == button).PerformClick();
            return true;
        }

        [Fact]
        public void TemplateOfEachKindKeepsItsPickedFieldsThroughSaveAndOpen()
        {
            string dir = Path.Combine(Path.GetTempPath(), "templates-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("DOCSERVER_DATA", Path.Combine(dir, "store"));
            var form = new MainForm();
            CheckedListBox list = All(form).OfType<CheckedListBox>().Single();
            ToolStripMenuItem Menu(string name) => MenuItems(form.MainMenuStrip.Items).Single(m => m.Name == name);
            // A click that opens a dialog runs after the timer's tick, so the timer ticks again in
            // the dialog's loop.
            bool Later(ToolStripMenuItem item)
            {
                // The click is queued so this step returns true first and the timer advances
                // before the dialog's loop starts.
                form.BeginInvoke(new Action(item.PerformClick));
                return true;
            }
            var picked = new Dictionary<string, string[]>();
            var reopened = new Dictionary<string, string[]>();

            var steps = new List<Func<bool>>();
            steps.Add(() =>
            {
                Form login = OpenForm(f => f.Name == "LoginDialog");
                if (login == null)
                    return false;
                All(login).Single(c => c.Name == "UserName").Text = "Administrator";
                ((Button)All(login).Single(c => c.Name == "OK")).PerformClick();
                return true;
            });
            foreach (string kind in new[] { "Folder", "File", "Item", "ItemBOM", "ChangeOrder" })
            {
                string file = Path.Combine(dir, kind + ".rdlc");
                steps.Add(() =>
                {
                    Menu("new" + kind + "ReportToolStripMenuItem").PerformClick();
                    // Ticks the first and last fields; picked records the whole checked list,
                    // including any fields that were already ticked.
                    list.SetItemChecked(0, true);
                    list.SetItemChecked(list.Items.Count - 1, true);
                    picked[kind] = list.CheckedItems.Cast<string>().ToArray();
                    return true;
                });
                steps.Add(() => Later(Menu("saveToolStripMenuItem")));
                steps.Add(() => FileDialog("Save", file));
                // A new Folder report replaces the open template before Open, so what is read
                // afterwards comes from the file.
                steps.Add(() => { Menu("newFolderReportToolStripMenuItem").PerformClick(); return Later(Menu("openToolStripMenuItem")); });
                steps.Add(() => FileDialog("Open", file));
                steps.Add(() => { reopened[kind] = list.CheckedItems.Cast<string>().ToArray(); return true; });
            }
            steps.Add(() => { form.Close(); return true; });

            int next = 0;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // After the last step the timer idles until Application.Run returns.
                if (next >= steps.Count)
                    return;
                if (steps[next]())
                    next++;
            };
            timer.Start();
            Application.Run(form);
            timer.Stop();

            // Equal only if every step, the final close included, ran before the loop ended.
            Assert.Equal(steps.Count, next);
            foreach (string kind in picked.Keys)
                Assert.Equal(picked[kind].OrderBy(n => n), reopened[kind].OrderBy(n => n));
            Assert.Equal(5, reopened.Count);
        }
    }
}

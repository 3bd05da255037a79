/*
 * xUnit tests that drive the Workgroup client's batch plot through its real UI and check the
 * results on disk and in the document store. Each test gets its own session, which seeds the store
 * with two copies of a two-page PDF, signs in and waits for the explorer view. Most tests then
 * call PlotTheSelectedPdf to open the plot manager on set.pdf. From there they work the dialogs
 * through control names and private bar-item fields, send pages to the file device, and read the
 * printed PDFs back with PdfSharp from a per-test folder named in BATCHPLOT_OUTPUT. Steps on the
 * UI thread run through OnUi or PostOnUi, and the test thread polls with WaitUntil.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Common.BatchPlot;
using Connectivity.Explorer.BatchPlot;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ExtensionHandler.Pdf;
using DevExpress.XtraEditors;
using ExplorerClient.Tests;
using PdfSharp.Pdf;
using Xunit;
using Workgroup = Connectivity.Application.VaultPro.ApplicationClass;
using static ExplorerClient.Tests.UiSession;

namespace BatchPlot.Tests
{
    /// <summary> Batch plot run from the signed-in Workgroup edition on a two-page PDF checked in to the store: the plot manager, its options, stamp, watermark and data-source dialogs, and the plot monitor. </summary>
    public class BatchPlotClientTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test gets its own empty output
        /// folder with a unique GUID-based name.
        /// </summary>
        private readonly string m_output = Path.Combine(Path.GetTempPath(), "bp-client-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Created in the constructor and disposed in Dispose; every UI step and wait in the tests
        /// goes through it.
        /// </summary>
        private readonly UiSession m_session;

        public BatchPlotClientTests()
        {
            // The tests look for printed files in m_output, so the variable is set before the
            // session starts.
            Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", m_output);
            // One batch plot application per process, as in the program: each session starts its own.
            typeof(BatchPlotApp).GetField("m_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // The first lambda builds the Workgroup application, and the second seeds the document
            // service before sign-in.
            m_session = UiSession.Run(icon => new Workgroup(icon), documents =>
            {
                using (MemoryStream pdf = new MemoryStream())
                {
                    using (PdfDocument document = new PdfDocument())
                    {
                        // Two blank pages give the plot manager two rows, which later tests read
                        // as "Sheet 1" and "Sheet 2".
                        document.AddPage();
                        document.AddPage();
                        // The false argument leaves the MemoryStream open, so pdf.ToArray() below
                        // can still read the saved bytes.
                        document.Save(pdf, false);
                    }
                    // Both files go in the root folder with the same bytes: set.pdf is the one
                    // plotted, and other.pdf is the file the add-source and compliance tests
                    // expect.
                    documents.AddFile(documents.GetFolderRoot().Id, "set.pdf", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, pdf.ToArray());
                    documents.AddFile(documents.GetFolderRoot().Id, "other.pdf", null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, pdf.ToArray());
                }
            });
            // The password is empty.
            m_session.SignInWith("Administrator", "");
            // Later steps read the connection and cast ViewControl, so the constructor waits until
            // both exist.
            m_session.WaitUntil(() => m_session.App.GetVdfConnection() != null && m_session.App.ExplorerForm.ViewControl != null);
        }

        public void Dispose()
        {
            m_session.Dispose();
            // The variable is process-wide, so it is cleared to keep this test's folder out of the
            // next test.
            Environment.SetEnvironmentVariable("BATCHPLOT_OUTPUT", null);
            // The folder exists only if something was printed, so it is checked before the
            // recursive delete.
            if (Directory.Exists(m_output))
                Directory.Delete(m_output, true);
        }

        private static DevExpress.XtraGrid.Views.Grid.GridView Pages(PlotManagerDialog dialog)
        {
            // Takes the first GridControl under the dialog; its rows are Page objects, as the
            // casts in the tests show.
            return (DevExpress.XtraGrid.Views.Grid.GridView)Descendants(dialog).OfType<DevExpress.XtraGrid.GridControl>().First().MainView;
        }

        /// <summary> Selects the PDF, runs Batch Plot from the Actions menu and waits for the plot manager to list its pages. </summary>
        private PlotManagerDialog PlotTheSelectedPdf()
        {
            m_session.OnUi(() =>
            {
                FolderViewControl grid = (FolderViewControl)m_session.App.ExplorerForm.ViewControl;
                // Single throws unless exactly one row from 0 to RowCount - 1 is named set.pdf, so
                // a missing or duplicated file fails here.
                grid.View.FocusedRowHandle = Enumerable.Range(0, grid.View.RowCount).Single(i => ((FolderViewControl.Row)grid.View.GetRow(i)).Name == "set.pdf");
            });
            // Batch Plot acts on the focused row set just above.
            m_session.ClickMenu("ActionsHeader", "BatchPlot.Plot");
            PlotManagerDialog dialog = (PlotManagerDialog)m_session.WaitForForm("PlotManagerDialog");
            // The dialog fills its grid after it appears, so the test waits for both pages instead
            // of reading the grid at once.
            m_session.WaitUntil(() => Pages(dialog).RowCount == 2);
            // Pages are listed in document order: row 0 is "Sheet 1" and row 1 is "Sheet 2".
            Assert.Equal(new[] { "Sheet 1", "Sheet 2" }, m_session.OnUi(() => new[] { 0, 1 }.Select(i => ((Page)Pages(dialog).GetRow(i)).Sheet).ToArray()));
            return dialog;
        }

        private static Control Named(Control parent, string name)
        {
            // Single throws if the name is absent or appears twice in the control tree.
            return Descendants(parent).Single(c => c.Name == name);
        }

        /// <summary> Clicks a command of a dialog's bars. </summary>
        private static void Click(Form form, string item)
        {
            ((DevExpress.XtraBars.BarItem)form.GetType().GetField(item, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form)).PerformClick();
        }

        /// <summary> Sends both pages to the file device and presses Submit. </summary>
        private void SubmitToTheFileDevice(PlotManagerDialog dialog)
        {
            // All of this runs in one UI call, so no other UI work can change the focused row
            // between setting the devices and pressing Submit.
            m_session.OnUi(() =>
            {
                ImageComboBoxEdit device = (ImageComboBoxEdit)Named(dialog, "m_deviceComboBoxEdit");
                foreach (int row in new[] { 0, 1 })
                {
                    // The device combo edits the focused page, so each row is focused before its
                    // device is set; reversing the two lines would give row 1's device to the
                    // previously focused row.
                    Pages(dialog).FocusedRowHandle = row;
                    device.EditValue = PrinterUtil.FileDevice;
                }
                // Submit is pressed only after both rows carry the file device.
                Click(dialog, "m_submitCmdItem");
            });
        }

        /// <summary> The text drawn on the first page of a printed PDF. </summary>
        private static string PrintedText(string path)
        {
            // Only the first page is parsed, and its strings are joined with "|", so
            // Assert.Contains can match one whole drawn string such as "DRAFT".
            using (PdfDocument printed = PdfSharp.Pdf.IO.PdfReader.Open(path, PdfSharp.Pdf.IO.PdfDocumentOpenMode.ReadOnly))
                return string.Join("|", Strings(PdfSharp.Pdf.Content.ContentReader.ReadContent(printed.Pages[0])));
        }

        /// <summary>
        /// Walks the parsed content tree depth-first and keeps only string operands.
        /// </summary>
        private static IEnumerable<string> Strings(PdfSharp.Pdf.Content.Objects.CObject content)
        {
            // A string operand such as the "DRAFT" in a text operator yields its value.
            if (content is PdfSharp.Pdf.Content.Objects.CString)
                return new[] { ((PdfSharp.Pdf.Content.Objects.CString)content).Value };
            // An operator contributes nothing by itself; only its operand list is searched.
            if (content is PdfSharp.Pdf.Content.Objects.COperator)
                return Strings(((PdfSharp.Pdf.Content.Objects.COperator)content).Operands);
            // Sequences, including the whole page, are flattened in order.
            if (content is PdfSharp.Pdf.Content.Objects.CSequence)
                return ((PdfSharp.Pdf.Content.Objects.CSequence)content).SelectMany(Strings);
            // Numbers, names and other operands yield no text.
            return Enumerable.Empty<string>();
        }

        /// <summary> The printed file of the sheet, once the printer has written and closed it. </summary>
        private string PrintedSheet(string sheet)
        {
            // A file counts only when it can be opened exclusively, so a file the printer is still
            // writing is not read yet.
            m_session.WaitUntil(() => Directory.Exists(m_output) && Directory.GetFiles(m_output).Any(f => Path.GetFileName(f).StartsWith("set-" + sheet) && Closed(f)));
            // Printed files are named "set-" plus the sheet name; Single throws if two files match
            // the prefix.
            return Directory.GetFiles(m_output).Single(f => Path.GetFileName(f).StartsWith("set-" + sheet));
        }

        /// <summary>
        /// Reports whether nothing else holds the file open.
        /// </summary>
        private static bool Closed(string path)
        {
            try
            {
                // FileShare.None makes the open fail with IOException while another handle is
                // open.
                using (System.IO.File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None))
                    return true;
            }
            catch (IOException)
            {
                // FileNotFoundException is also an IOException, so a file that vanished counts as
                // not closed.
                return false;
            }
        }

        [Fact]
        public void APdfPlottedFromTheClientToTheFileDeviceWritesItsPages()
        {
            // Both pages go to the file device, so two output files are expected.
            PlotManagerDialog dialog = PlotTheSelectedPdf();
            SubmitToTheFileDevice(dialog);

            // Waiting for both files first makes sure the plot of Sheet 1 has finished too.
            m_session.WaitUntil(() => Directory.Exists(m_output) && Directory.GetFiles(m_output).Length == 2);
            // Each page is printed to its own file, so Sheet 2's file has a single page.
            using (PdfDocument printed = PdfSharp.Pdf.IO.PdfReader.Open(PrintedSheet("Sheet 2"), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                Assert.Equal(1, printed.PageCount);
        }

        /// <summary> File > Exit after a plot: the exit stops the idle queue behind its "one moment" box, which the queue's stop closes. </summary>
        [Fact]
        public void ExitAfterAPlotEndsTheProgram()
        {
            SubmitToTheFileDevice(PlotTheSelectedPdf());
            // Exit is chosen only after both files exist and the queue no longer reports Working.
            m_session.WaitUntil(() => Directory.Exists(m_output) && Directory.GetFiles(m_output).Length == 2 && !BatchPlotApp.Instance.PrintQueue.Working);
            m_session.ClickMenu("FileHeader", "Vault.Exit");
            // The test passes only if the process ends after File > Exit.
            m_session.WaitForExit();
        }

        [Fact]
        public void TheStampFieldsChosenFromThePlotOptionsArePrintedOnThePage()
        {
            PlotManagerDialog dialog = PlotTheSelectedPdf();
            // The click is posted, and the options dialog it opens is then found by name.
            m_session.PostOnUi(() => Click(dialog, "m_optionsCmdItem"));
            Form options = m_session.WaitForForm("PlotOptionsDialog");
            // Plot stamp is turned on before the settings button below is pressed.
            m_session.OnUi(() => ((CheckEdit)Named(options, "m_includePlotStampCheckBox")).Checked = true);
            m_session.PostOnUi(() => ((SimpleButton)Named(options, "m_includePlotStampButton")).PerformClick());
            Form stamp = m_session.WaitForForm("PlotStampSettingsDialog");
            m_session.OnUi(() =>
            {
                // Only sheet name and user name are left checked, so the stamp text is
                // predictable.
                foreach (string field in new[] { "m_fileNameCheckBox", "m_dateTimeCheckBox", "m_plotScaleCheckBox" })
                    ((CheckEdit)Named(stamp, field)).Checked = false;
                ((CheckEdit)Named(stamp, "m_sheetNameCheckBox")).Checked = true;
                ((CheckEdit)Named(stamp, "m_userNameCheckBox")).Checked = true;
                ((SimpleButton)Named(stamp, "m_okButton")).PerformClick();
            });
            // The options dialog is confirmed only after the stamp dialog has closed.
            m_session.WaitUntil(() => !stamp.Visible);
            m_session.OnUi(() => ((SimpleButton)Named(options, "m_okButton")).PerformClick());
            m_session.WaitUntil(() => !options.Visible);

            SubmitToTheFileDevice(dialog);

            // With only those two fields checked, the stamp reads the sheet name, then ", ", then
            // the signed-in user: "Sheet 2, Administrator".
            Assert.Contains("Sheet 2, Administrator", PrintedText(PrintedSheet("Sheet 2")));
        }

        [Fact]
        public void ACustomWatermarkChosenInThePlotOptionsIsSetOnThePagesAndPrinted()
        {
            PlotManagerDialog dialog = PlotTheSelectedPdf();
            // Same route to the options dialog as the stamp test.
            m_session.PostOnUi(() => Click(dialog, "m_optionsCmdItem"));
            Form options = m_session.WaitForForm("PlotOptionsDialog");
            m_session.OnUi(() =>
            {
                ((CheckEdit)Named(options, "m_customWatermarkRadioButton")).Checked = true;
                // The custom watermark is chosen and given its text before its settings dialog is
                // opened.
                Named(options, "m_customWatermarkTextBox").Text = "DRAFT";
            });
            // The settings dialog sets the location; orientation is left as it is.
            m_session.PostOnUi(() => ((SimpleButton)Named(options, "m_customWatermarkConfigButton")).PerformClick());
            Form watermark = m_session.WaitForForm("CustomWatermarkSettingsDialog");
            m_session.OnUi(() =>
            {
                ((ImageComboBoxEdit)Named(watermark, "m_locationComboBoxEdit")).EditValue = Watermark.WatermarkLocation.Titleblock;
                ((SimpleButton)Named(watermark, "m_okButton")).PerformClick();
            });
            m_session.WaitUntil(() => !watermark.Visible);
            m_session.OnUi(() => ((SimpleButton)Named(options, "m_okButton")).PerformClick());

            // Assigned inside the wait lambda so the asserts below see the watermark that passed
            // the check.
            Watermark set = null;
            // The options are applied to the page rows after OK, so the test polls row 1 until its
            // watermark text is "DRAFT".
            m_session.WaitUntil(() => (set = ((Page)Pages(dialog).GetRow(1)).Watermark).Text == "DRAFT");
            Assert.True(set.Enabled);
            Assert.Equal(Watermark.WatermarkLocation.Titleblock, set.Location);
            // Orientation was never changed, so Horizontal is the value the dialog leaves in
            // place.
            Assert.Equal(Watermark.WatermarkOrientation.Horizontal, set.Orientation);
            // The chosen watermark type is also held in the static PlotOptionSettings, not only on
            // each page.
            Assert.Equal(PlotOptionSettings.WatermarkTypes.CustomWatermark, PlotOptionSettings.WatermarkType);
            SubmitToTheFileDevice(dialog);
            // The watermark text must be drawn on Sheet 2's printed page.
            Assert.Contains("DRAFT", PrintedText(PrintedSheet("Sheet 2")));
        }

        [Fact]
        public void ASourceRemovedInTheDataSourceDialogLeavesThePlotList()
        {
            PlotManagerDialog dialog = PlotTheSelectedPdf();
            // Opens the data-source dialog, which lists the files the plot was built from.
            m_session.PostOnUi(() => Click(dialog, "m_dataSourceCmdItem"));
            Form sources = m_session.WaitForForm("DataSourceDialog");
            m_session.OnUi(() =>
            {
                // Only set.pdf was plotted, so the tree holds exactly one node.
                DevExpress.XtraTreeList.TreeList tree = Descendants(sources).OfType<DevExpress.XtraTreeList.TreeList>().Single();
                Assert.Equal("set.pdf", tree.Nodes.Single().GetValue(0));
                tree.FocusedNode = tree.Nodes[0];
                // Remove acts on the focused node set just above, and the tree empties at once.
                Click(sources, "m_removeCmdItem");
                Assert.Empty(tree.Nodes);
                ((SimpleButton)Named(sources, "m_okButton")).PerformClick();
            });

            // Confirming the dialog with no sources left empties the plot list.
            m_session.WaitUntil(() => !sources.Visible && Pages(dialog).RowCount == 0);
        }

        [Fact]
        public void ASourceAddedInTheDataSourceDialogAddsItsPagesToThePlotList()
        {
            PlotManagerDialog dialog = PlotTheSelectedPdf();
            m_session.PostOnUi(() => Click(dialog, "m_dataSourceCmdItem"));
            Form sources = m_session.WaitForForm("DataSourceDialog");
            // Posted, because the file picker it opens is waited for below.
            m_session.PostOnUi(() => Click(sources, "m_addFilesCmdItem"));
            Form picker = null;
            // The picker is found by content: a visible form with a ListView of two items, one for
            // each file in the root folder.
            m_session.WaitUntil(() => (picker = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && Descendants(f).OfType<ListView>().Any(l => l.Items.Count == 2))) != null);
            m_session.OnUi(() =>
            {
                ListView files = Descendants(picker).OfType<ListView>().Single();
                // Only other.pdf is picked; set.pdf is already a source.
                files.Items.Cast<ListViewItem>().Single(i => i.Text == "other.pdf").Selected = true;
                Descendants(picker).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            });
            // The source tree grows to two nodes before the dialog is confirmed.
            m_session.WaitUntil(() => !picker.Visible && Descendants(sources).OfType<DevExpress.XtraTreeList.TreeList>().Single().Nodes.Count == 2);
            m_session.OnUi(() => ((SimpleButton)Named(sources, "m_okButton")).PerformClick());

            m_session.WaitUntil(() => !sources.Visible && Pages(dialog).RowCount == 4);
            // Two of the four rows come from other.pdf: one for each of its pages, next to
            // set.pdf's two.
            Assert.Equal(2, m_session.OnUi(() => Enumerable.Range(0, 4).Count(i => ((Page)Pages(dialog).GetRow(i)).FileName == "other.pdf")));
        }

        [Fact]
        public void ThePlotMonitorShowsEachPagesSheetName()
        {
            // The monitor opens after Submit and lists one row per submitted page.
            SubmitToTheFileDevice(PlotTheSelectedPdf());
            Form monitor = m_session.WaitForForm("PlotMonitorDialog");
            m_session.WaitUntil(() => Descendants(monitor).OfType<DataGridView>().Single().Rows.Count == 2);
            // The cells are matched by the "Sheet name" column header rather than by position, and
            // come back in page order.
            Assert.Equal(new object[] { "Sheet 1", "Sheet 2" }, m_session.OnUi(() => Descendants(monitor).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.HeaderText == "Sheet name").FormattedValue).ToArray()));
        }

        [Fact]
        public void StopOnTheMonitorOfARunningPlotAsksAndStopsTheQueue()
        {
            PlotManagerDialog dialog = PlotTheSelectedPdf();
            // The queue is taken before Submit so the handler below is attached before any page
            // starts.
            PrintQueue queue = BatchPlotApp.Instance.PrintQueue;
            ButtonPanel tray = m_session.OnUi(() => ExplorerApp.Instance.ExplorerForm.ExplorerStatusBar.Panels.PlotButton_);
            // The tray button's glyph before plotting is kept, to detect the change once the queue
            // runs.
            System.Drawing.Image idle = tray.Glyph;
            using (ManualResetEvent printing = new ManualResetEvent(false), release = new ManualResetEvent(false))
            {
                // The worker waits at the first page until the stop is confirmed.
                queue.PageStatusChanged += (s, e) =>
                {
                    // Only the Processing status blocks; other status changes pass through.
                    if (e.Page.Status == Page.PageStatus.Processing)
                    {
                        printing.Set();
                        // Holds the page in Processing until the test confirms the stop.
                        release.WaitOne();
                    }
                };
                SubmitToTheFileDevice(dialog);
                // Fails after 30 seconds if no page reaches Processing.
                Assert.True(printing.WaitOne(30000));
                Form monitor = m_session.WaitForForm("PlotMonitorDialog");
                // The stop is pressed only once the tray shows the queue running and the monitor
                // lists both pages.
                m_session.WaitUntil(() => tray.Glyph != idle && ((System.Collections.IList)Descendants(monitor).OfType<DevExpress.XtraGrid.GridControl>().Single().DataSource).Count == 2);

                // Posted, because Stop shows a confirmation box that the test must answer.
                m_session.PostOnUi(() => Click(monitor, "m_stopCmdItem"));
                Form box = null;
                // The box is found by its type name among the visible open forms.
                m_session.WaitUntil(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm")) != null);
                // Removing "&" strips the mnemonic marker, so "&Yes" matches "Yes".
                m_session.OnUi(() => Descendants(box).OfType<Button>().Single(b => b.Text.Replace("&", "") == "Yes").PerformClick());
                // The first page is released only once the queue reports it is stopping, so Sheet
                // 2 is never started.
                m_session.WaitUntil(() => queue.QueueStopping);
                release.Set();
            }

            // The queue stops working after it finishes the released first page.
            m_session.WaitUntil(() => !queue.Working);
            // Only Sheet 1 was printed, so the folder holds a single file.
            Assert.StartsWith("set-Sheet 1", Path.GetFileName(Directory.GetFiles(m_output).Single()));
        }

        [Fact]
        public void TheSelectedPageIsPreviewedInThePlotManager()
        {
            PlotManagerDialog dialog = PlotTheSelectedPdf();

            // Focusing row 1 makes the plot manager preview Sheet 2.
            m_session.OnUi(() => Pages(dialog).FocusedRowHandle = 1);

            PdfPlotPreviewProvider preview = null;
            // The wait ends once a preview for Sheet 2 exists and its picture box has an image.
            m_session.WaitUntil(() => (preview = Descendants(dialog).OfType<PdfPlotPreviewProvider>().SingleOrDefault()) != null
                && preview.Page.Sheet == "Sheet 2" && Descendants(preview).OfType<PictureBox>().Single().Image != null);
            // The preview's title is shown as its parent control's text.
            Assert.Equal(preview.Title, m_session.OnUi(() => preview.Parent.Text));
        }

        /// <summary> A viewable copy that the server reports up to date, with nothing checked in after it, is taken as up to date. </summary>
        [Fact]
        public void AViewableCopyTheServerReportsUpToDateIsUpToDate()
        {
            // Uses the signed-in connection's document service to change the seeded store
            // directly.
            DocumentService documents = m_session.App.GetVdfConnection().WebServiceManager.DocumentService;
            Autodesk.Connectivity.WebServices.File[] files = documents.GetLatestFilesByFolderId(documents.GetFolderRoot().Id, false);
            // Marks set.pdf's viewable copy as synchronized on the server; the enum member is
            // spelled as the API spells it.
            documents.SetDesignVisualizationAttachmentStatusById(files.Single(f => f.Name == "set.pdf").Id, DesignVisualizationAttachmentStatus.Syncronized);

            // The File Ids are passed as version ids; the test expects true for set.pdf's version
            // given other.pdf's version.
            Assert.True(m_session.OnUi(() => FileVersionUtil.CheckVisualizationUpToDate(
                Connectivity.Services.Document.DocServices.Instance.GetFileByVersionId(files.Single(f => f.Name == "set.pdf").Id).FileVersion,
                Connectivity.Services.Document.DocServices.Instance.GetFileByVersionId(files.Single(f => f.Name == "other.pdf").Id).FileVersion)));
        }

        /// <summary> A manually added child is dropped with the files below it, also where two of them reference each other. </summary>
        [Fact]
        public void AManuallyAddedChildWithACycleBelowItIsRemovedWithItsDescendants()
        {
            DocumentService documents = m_session.App.GetVdfConnection().WebServiceManager.DocumentService;
            long root = documents.GetFolderRoot().Id;
            // Each file gets a different one-byte content, its index, so the four uploads are
            // distinct.
            Autodesk.Connectivity.WebServices.File[] added = new[] { "a.dwg", "b.dwg", "c.dwg", "d.dwg" }.Select((name, i) =>
                documents.AddFile(root, name, null, DateTime.Now, null, null, null, null, null, FileClassification.None, false, new byte[] { (byte)i })).ToArray();
            // a.dwg has b.dwg as an attachment.
            documents.AddDesignRepresentationFileAttachment(added[0].Id, new FileAssocParam { CldFileId = added[1].Id, Typ = AssociationType.Attachment });
            // Then b depends on c, c on d, and d back on c, so c and d form a cycle below b.
            foreach (int[] link in new[] { new[] { 1, 2 }, new[] { 2, 3 }, new[] { 3, 2 } })
                documents.AddDesignRepresentationFileAttachment(added[link[0]].Id, new FileAssocParam { CldFileId = added[link[1]].Id, Typ = AssociationType.Dependency });
            Connectivity.Services.Document.FileVersion[] versions = added.Select(f => Connectivity.Services.Document.DocServices.Instance.GetFileByVersionId(f.Id).FileVersion).ToArray();
            // a.dwg's dependency list starts with b, c and d.
            Dictionary<Connectivity.Services.Document.FileVersion, List<Connectivity.Services.Document.FileVersion>> depFiles =
                new Dictionary<Connectivity.Services.Document.FileVersion, List<Connectivity.Services.Document.FileVersion>> { { versions[0], versions.Skip(1).ToList() } };

            // a.dwg is passed as manually added; the list is passed by ref, so the method can
            // replace the dictionary.
            m_session.OnUi(() => FileVersionUtil.RemoveManualAddedFiles(new List<Connectivity.Services.Document.FileVersion> { versions[0] }, ref depFiles));

            // b, c and d are all removed from under a.dwg, and the c/d cycle does not stop the
            // call from returning.
            Assert.Empty(depFiles[versions[0]]);
        }

        [Fact]
        public void AFileWhosePropertiesBreakItsCategorysConstraintIsReportedOutOfCompliance()
        {
            // Adds a MaximumLength constraint with value "7" for property definition 1 on
            // set.pdf's category, written straight into the store.
            Autodesk.Connectivity.WebServices.Store.DocumentStore.Write(d => d.PropConstrs.Add(new PropConstr
                { PropDefId = 1, CatId = d.Files.First(f => f.Name == "set.pdf").Cat.CatId, Typ = PropConstrTyp.MaximumLength, Val = "7" }));
            DocumentService documents = m_session.App.GetVdfConnection().WebServiceManager.DocumentService;
            Autodesk.Connectivity.WebServices.File[] files = documents.GetLatestFilesByFolderId(documents.GetFolderRoot().Id, false);

            // Adds both latest files to a new print job as plot sources; the progress dialog is
            // disposed after the call.
            Connectivity.Explorer.BatchPlot.Util.VaultPrintJobAddPagesResult result = m_session.OnUi(() =>
            {
                using (Connectivity.Common.CommonProgressDlg progress = new Connectivity.Common.CommonProgressDlg())
                    return Connectivity.Explorer.BatchPlot.Util.PrintJobUtil.Add(new VaultPrintJob(), files.Select(f => UIUtil.SetPlotSource(
                        new FileVersionExplorerObject(Connectivity.Services.Document.DocServices.Instance.GetFileByVersionId(f.Id).FileVersion), false, false, false)).ToList(), progress);
            });

            // Only other.pdf is expected in the compliance list; set.pdf is not reported.
            Assert.Equal(new[] { "other.pdf" }, result.ComplianceRestrictionPairs.Select(p => p.Name));
        }
    }
}

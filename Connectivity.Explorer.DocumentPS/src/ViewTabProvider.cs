/*
 * Supplies the header controls of a file's view tab and the checks and dialogs about out-of-date
 * visualizations. CreateRevisionSelectionDropDownControl must be called first: it builds a
 * revision drop-down and a version combo box and stores the header table and view callbacks.
 * InitializeRevisionSelectionDropDownControl then puts one of these controls in cell (0, 0) and
 * fills it for a file version, and either control's selection handler passes the chosen version to
 * the populate callback. CheckFileForVisualizationWarnings keeps a gatherer and visualization
 * version that ShowNewRelationsDialog later reuses.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.Windows.Forms;

using Connectivity.Services.Document;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.ViewModel;
using Connectivity.Common;
using EntityInstance = Connectivity.Request.Foundation.Currency.EntityInstance;

namespace Connectivity.Explorer.DocumentPS
{
    public class ViewTabProvider : IViewTabProvider
    {
        /// <summary>
        /// Sorts file versions by version number, highest first; for example 1, 3, 2 becomes 3, 2,
        /// 1.
        /// </summary>
        private class FileVersionDescendingComparer : IComparer<FileVersion>
        {
            public int Compare(FileVersion x, FileVersion y)
            {
                return y.VersionNumber.CompareTo(x.VersionNumber);
            }
        }
        // Revision Selection Drop Down Control
        private RevisionSelectionDropDownControl m_revSelCtrl;

        // Version Combo Box
        ComboBoxEdit m_versionsComboBox;

        // Both m_revSelCtrl and m_versionsComboBox are added to the header table
        // One of them will be visible at a given time
        private TableLayoutPanel m_headerTable;

        // Callbacks to drive the visualization panel refresh
        private PopulateViewCallback m_populateViewCallback;
        /// <summary>
        /// Handed to the out-of-date dialog in ShowNewRelationsDialog, while the populate callback
        /// is called by both selection handlers.
        /// </summary>
        private UpdateViewCallback m_updateViewCallback;

        /// <summary>
        /// Set only by the system-generated branch of CheckFileForVisualizationWarnings, and reset
        /// to null with m_vizFv at the start of each call.
        /// </summary>
        private Connectivity.Explorer.DocumentPS.ViewModel.RevisionRelationshipGatherer m_gatherer;
        private FileVersion m_vizFv;

        // Connecting text for the warning
        private String m_warning = String.Empty;

        #region IViewTabProvider

        #region member  CreateRevisionSelectionDropDownControl
        /************************************************************************/
        /*  createRevisionSelectionDropDownControl                              */
        /************************************************************************/
        /// <summary>
        /// VP extension applies one Combo Box in the header table to use for revision labels
        /// </summary>
        public void CreateRevisionSelectionDropDownControl(TableLayoutPanel headerTable, PopulateViewCallback populateViewCallback, UpdateViewCallback updateViewCallback)
        {
            // Kept so that InitializeRevisionSelectionDropDownControl can swap the two controls in
            // and out of this table.
            m_headerTable = headerTable;

            // RevSel : DevExpress control
            m_revSelCtrl = new RevisionSelectionDropDownControl();
            // Both controls are built here, but neither is added to the header table yet.
            m_revSelCtrl.CreateControl();
            m_revSelCtrl.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            // The data source stays empty until InitializeRevisionSelectionDropDownControl fills
            // it for a file version.
            m_revSelCtrl.DataSource = null;
            m_revSelCtrl.Location = new System.Drawing.Point(3, 3);
            // Width is fixed at 250 while the control's own height is kept.
            m_revSelCtrl.Size = new System.Drawing.Size(250, m_revSelCtrl.Size.Height);
            m_revSelCtrl.Name = "m_revisionSelectionControl";
            m_revSelCtrl.SelectionChanged += new EventHandler(m_revSelCtrl_SelectionChanged);

            // Version: ComboBox 
            m_versionsComboBox = new ComboBoxEdit();
            m_versionsComboBox.CreateControl();
            m_versionsComboBox.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            m_versionsComboBox.Location = new System.Drawing.Point(3, 3);
            m_versionsComboBox.Size = new System.Drawing.Size(250, 23);
            m_versionsComboBox.Name = "m_versionsComboBox";
            // Hiding the text editor lets the user only pick listed versions, not type text.
            m_versionsComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            m_versionsComboBox.SelectedIndexChanged += new EventHandler(m_versionsComboBox_SelectedIndexChanged);

            m_populateViewCallback = populateViewCallback;
            m_updateViewCallback = updateViewCallback;
        }
        #endregion

        #region member  InitializeRevisionSelectionDropDownControl
        /************************************************************************/
        /*  InitializeRevisionSelectionDropDownControl                          */
        /************************************************************************/
        /// <summary>
        /// Initialize DropDown list control with given file version
        /// </summary>
        /// <param name="fv"><see cref="FileVersion"/> which corresponds to the passed in FileRevision</param>
        public void InitializeRevisionSelectionDropDownControl(Connectivity.Services.Document.FileVersion fv)
        {
            // A version whose revision is both null and tip is shown with the plain version combo
            // box; every other version gets the revision drop-down.
            if (fv.RevisionInfo.IsNullRevision && fv.RevisionInfo.IsTipRevision)
            {

                // Only one of the two controls may sit in cell (0, 0), so the other is removed
                // before this one is added; nothing changes if this one is already there.
                if (!m_headerTable.Contains(m_versionsComboBox))
                {
                    if (m_headerTable.Contains(m_revSelCtrl))
                    {
                        m_headerTable.Controls.Remove(m_revSelCtrl);
                    }
                    m_headerTable.Controls.Add(m_versionsComboBox, 0, 0);
                }

                // Old entries are cleared so that a new file's versions don't pile onto the
                // previous file's.
                m_versionsComboBox.Properties.Items.Clear();

                // Get all file versions for this file
                List<FileVersion> allFileVersions = RequestWrapper.GetFileVersionsRequestWrapper(fv.File, false);
                // Sorting newest first and storing the list in Tag keeps item i and list entry i
                // the same version, which the SelectedIndexChanged handler relies on.
                allFileVersions.Sort(new FileVersionDescendingComparer());
                m_versionsComboBox.Tag = allFileVersions;

                int i = 0;
                foreach (FileVersion x in allFileVersions)
                {
                    m_versionsComboBox.Properties.Items.Add(String.Format(Resource.previewFileVersionNum, x.VersionNumber));

                    if (fv.Id == x.Id)
                    {
                        // Setting SelectedIndex to its current value raises no
                        // SelectedIndexChanged, so the handler is called directly to repopulate
                        // the view, for example when index 0 was selected and fv is again the
                        // newest version. If fv is not in the list, nothing is selected and the
                        // view is not repopulated.
                        if (m_versionsComboBox.SelectedIndex != i)
                        {
                            m_versionsComboBox.SelectedIndex = i;
                        }
                        else
                        {
                            m_versionsComboBox_SelectedIndexChanged(m_versionsComboBox, null);
                        }
                    }
                    i++;
                }
            }
            else
            {
                if (!m_headerTable.Contains(m_revSelCtrl))
                {
                    if (m_headerTable.Contains(m_versionsComboBox))
                    {
                        m_headerTable.Controls.Remove(m_versionsComboBox);
                    }
                    m_headerTable.Controls.Add(m_revSelCtrl, 0, 0);
                }

                // The helper fills the drop-down's data source for fv, and the index it returns is
                // then selected.
                int index = FileRevisionUtils.SetRevisionControlDataSourceShort(m_revSelCtrl, fv, false);
                m_revSelCtrl.SelectDataSourceByIndex(index);
            }  
        }
        #endregion
        
        #region Revision Selection Drop Down List and Version Combo Box Events
        /// <summary>
        /// Passes the selected row's file version to the populate callback, or null when the
        /// selection is not a FileVersionsDataRow.
        /// </summary>
        private void m_revSelCtrl_SelectionChanged(object sender, EventArgs e)
        {
            FileVersion fv = null;

            // Retrieve the file version used in the new data source
            RevisionSelectionDropDownControl.FileVersionsDataRow dr = m_revSelCtrl.SelectedDataSource as RevisionSelectionDropDownControl.FileVersionsDataRow;

            if (dr != null)
            {
                fv = dr.FileVersion;
            }

            m_populateViewCallback(fv, true);
        }

        private void m_versionsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = m_versionsComboBox.SelectedIndex;
            // The combo index is used directly on the list stored in Tag, whose order matches the
            // items.
            FileVersion selectedFV = (m_versionsComboBox.Tag as List<FileVersion>)[selectedIndex];

            m_populateViewCallback(selectedFV, true);
        }
        #endregion
        #region member CheckFileForVisualizationWarnings
        /************************************************************************/
        /*  check file for visualization warnings                               */
        /************************************************************************/
        public String CheckFileForVisualizationWarnings(FileVersion fv, FileVersion vizFv, DesignVisualizationAttachmentStatus vizStatus, out bool bIsMessage)
        {
            // Clearing the stored gatherer and visualization version first means
            // ShowNewRelationsDialog never sees values from an earlier file when this call takes
            // another branch.
            m_gatherer = null;
            m_vizFv = null;
            String warningText = null;
            bIsMessage = false;

            // Check existance of Viz, outOfDate and User Generated status of design viz
            if (fv.RevisionInfo.IsTipReleasedOfHistoricalRevision || fv.RevisionInfo.IsTipVersionOfHistoricalRevision)
            {
                warningText = Resource.VisualizationHistoricalRevision;
                bIsMessage = true;
            }
            else if (vizStatus == DesignVisualizationAttachmentStatus.Legacy)
            {
                warningText = Resource.VisualizationLegacy;
            }
            else if (vizStatus == DesignVisualizationAttachmentStatus.UserGenerated && (!Connectivity.Explorer.Document.RequestWrapper.GetTurnOffWarningForUserGeneratedDesignVisualizationRequestWrapper()))
            {
                warningText = Resource.VisualizationNotSystemControlled;
            }
            else if (vizStatus == DesignVisualizationAttachmentStatus.SystemGenerated)
            {
                //Option 1:specify this object to have bias towards the latest release
                List<FileVersion> topList = new List<FileVersion>();
                topList.Add(fv);
                // Gathers visualization and library relationships for fv alone, biased towards
                // released versions rather than the latest ones.
                m_gatherer = new Connectivity.Explorer.DocumentPS.ViewModel.RevisionRelationshipGatherer(topList);
                m_gatherer.GetLatest = false;
                m_gatherer.ReleasedBiased = true;
                RelationshipConfiguration config = new RelationshipConfiguration(RelationshipOptions.VisualizationAndLibraryContent);
                m_vizFv = vizFv;
                m_gatherer.GatherRelationships(config);

                // The visualization is out of date when any gathered, non-cloaked file was checked
                // in after its last modification; for example, a visualization modified at 10:00
                // and a child checked in at 11:00 gives the warning. The loop stops at the first
                // such file.
                DateTime vizModDate = m_vizFv.LastModDate;

                ICollection<EntityInstance> values = m_gatherer.AllGatheredFiles.Values;
                bool needToNotifyUser = false;
                foreach (EntityInstance entityInstance in values)
                {
                    if ((!((FileVersion)entityInstance.Entity).File.Cloaked) && (((FileVersion)entityInstance.Entity).CheckInDate > vizModDate))
                    {
                        needToNotifyUser = true;
                        break;
                    }
                }

                if (needToNotifyUser)
                {
                    warningText = Resource.VisualizationOutofDate;
                }
            }
            return warningText;
        }
        #endregion

        #region member  show new relations Dialog
        /// <summary>
        /// Acts only on the out-of-date warning, showing a dialog built from the gatherer and
        /// visualization version kept by the last CheckFileForVisualizationWarnings call, with the
        /// update callback attached; any other warning text does nothing.
        /// </summary>
        public void ShowNewRelationsDialog(String warning)
        {
            if (warning == Resource.VisualizationOutofDate)
            {
                List<FileVersion> outOfDateFiles = new List<FileVersion>() { m_vizFv };

                using (OutOfDateVizForm dlg = new OutOfDateVizForm(m_gatherer, outOfDateFiles, true))
                {
                    dlg.updateViewCallback = this.m_updateViewCallback;
                    dlg.ShowDialog();
                }
            }
        }
        #endregion
        #region member  ShowOutOfDateVisualizationFiles
        public DialogResult ShowOutOfDateVisualizationFiles(Dictionary<FileVersion, FileVersion> parentToVizFiles)
        {
            // This parentToVizFiles contains top parents and a system generated Viz file for each one.
            // We need to go check all parentFile to see if their Children and Viz files are out-of-date 
            // as well.
            // Also, the pre-gathered data is not reused here because we want to show
            // all the relationships.

            List<FileVersion> parentFiles = new List<FileVersion>();
            List<FileVersion> vizFiles = new List<FileVersion>();

            // The two lists are filled in step, so parentFiles[i] and vizFiles[i] stay a parent
            // and its visualization.
            foreach (FileVersion parentFile in parentToVizFiles.Keys)
            {
                parentFiles.Add(parentFile);
                vizFiles.Add(parentToVizFiles[parentFile]);
            }

            // Option 1:specify this object to have bias towards the latest release
            IFileRelationshipGatherer gatherer = new Connectivity.Explorer.DocumentPS.ViewModel.RevisionRelationshipGatherer(parentFiles);
            gatherer.GetLatest = false;
            gatherer.ReleasedBiased = true;
            // Relationships are gathered once for all parents together, using the
            // NoLinksAndShowRecurse options.
            RelationshipConfiguration config = new RelationshipConfiguration(RelationshipOptions.NoLinksAndShowRecurse);
            gatherer.GatherRelationships(config);

            List<FileVersion> outOfDateParents = new List<FileVersion>();
            for (int i = 0; i < parentFiles.Count; i++)
            {
                // Parents whose trees are current are dropped from the gatherer's initially
                // selected files, so the dialog lists only stale ones, and the visualization
                // version of each stale parent is collected.
                if (!HasOutOfDateViz(gatherer, parentFiles[i], vizFiles[i].LastModDate))
                {
                    // this one is OK
                    gatherer.InitialSelectedFiles.Remove(parentFiles[i]);
                }
                else
                {
                    outOfDateParents.Add(vizFiles[i]);
                }
            }

            // With nothing stale, OK is returned without showing a dialog.
            if (outOfDateParents.Count > 0)
            {
                using (OutOfDateVizForm dlg = new OutOfDateVizForm(gatherer, outOfDateParents, false))
                {
                    return dlg.ShowDialog();
                }
            }
            else
            {
                return DialogResult.OK;
            }
        }

        /// <summary>
        /// Searches depth first and returns true as soon as the file itself or any descendant
        /// reported by the gatherer was checked in after lastModDate. It returns false when the
        /// whole tree is older or the file has no children.
        /// </summary>
        private bool HasOutOfDateViz(IFileRelationshipGatherer gatherer, FileVersion parentFile, DateTime lastModDate)
        {
            //Option 3: returns true if any child file has a CI date later than the oldest Viz attachment
            if (parentFile.CheckInDate > lastModDate)
            {
                return true;
            }

            IDictionary<string, EntityRelationship> childRelationships = gatherer.GetChildRelationships(parentFile);

            if (childRelationships != null && childRelationships.Count > 0)
            {
                foreach (EntityRelationship child in childRelationships.Values)
                {
                    if (HasOutOfDateViz(gatherer, (FileVersion)child.Child.Entity, lastModDate))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion
        #endregion
    }
}

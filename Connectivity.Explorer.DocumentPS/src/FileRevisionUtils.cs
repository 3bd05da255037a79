/*
 * Fills a revision drop-down with one row per file revision representative of a file version and
 * works out which row index to select. The two fill methods do the same work and differ only in
 * the row classes they create. Both account for an optional leading "Latest" row. Selection
 * prefers the row whose id equals the file's VersionId, then falls back to the tip version, then
 * the tip released version, of the revision with the same order. Two further helpers set the
 * released-biased toggle's image and tooltip and pick its default state.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Connectivity.Services.Document;
using Connectivity.Explorer.Document;
using Autodesk.DataManagement.Client.Framework.Forms.Internal;

namespace Connectivity.Explorer.DocumentPS
{
    public static class FileRevisionUtils
    {
        /// <summary>
        /// Returns the index, within the new data source, of the row to select, or -1 if none
        /// qualifies.
        /// </summary>
        public static int SetRevisionContolDataSource(
            RevisionSelectionDropDownControl revisionControl,
            FileVersion fileVersion,
            bool showLatest)
        {
            var fileRevisionReps = RequestWrapper.GetAllFileRevisionRepresentatives(fileVersion);

            // With no representatives the method returns before assigning DataSource, so the
            // control keeps whatever rows it had.
            if (fileRevisionReps.Count == 0)
                return -1;

            var dateSource = new List<RevisionSelectionDropDownControl.IDataRow>();
            if (showLatest)
            {
                // The Latest row shows the state name of fileRevisionReps[0], treating the first
                // representative as the latest.
                dateSource.Add(new RevisionSelectionDropDownControl.GenericDataRow(Resource.Latest,
                    fileRevisionReps[0].LifecycleInfo.StateName));
            }

            var selectedVersionIndex = -1;
            // index starts one below the first row slot. With showLatest, Latest sits at 0 and
            // three representatives land at 1, 2, 3; without it they land at 0, 1, 2.
            var index = showLatest ? 0 : -1;
            var typeOfRevisionIndex2RevisionInfoIndex =
                new Dictionary<FileVersionOfRevisionType, int>();
            foreach (var fileRevisionRep in fileRevisionReps)
            {
                ++index;
                dateSource.Add(new RevisionSelectionDropDownControl.FileVersionsDataRow(fileRevisionRep));
                // An exact version match takes priority over the fallback below; if several rows
                // matched, the last one would win.
                if (fileRevisionRep.Id == fileVersion.VersionId)
                    selectedVersionIndex = index;
                // Only representatives with the same revision order as the file version feed the
                // fallback map, and a later match overwrites an earlier entry for the same key.
                if (fileRevisionRep.RevisionInfo.Order.Equals(fileVersion.RevisionInfo.Order))
                {
                    if (fileRevisionRep.RevisionInfo.IsTipVersionOfCurrentRevision)
                        typeOfRevisionIndex2RevisionInfoIndex[FileVersionOfRevisionType.TipVersionOfCurrentRevision] = index;
                    if (fileRevisionRep.RevisionInfo.IsTipReleasedOfCurrentRevision)
                        typeOfRevisionIndex2RevisionInfoIndex[FileVersionOfRevisionType.TipReleasedOfCurrentRevision] = index;
                }
            }

            // The fallback runs only without an exact match. It checks the tip version of the
            // current revision first and the tip released one second; if neither was recorded, the
            // result stays -1.
            if (selectedVersionIndex == -1)
            {
                if (typeOfRevisionIndex2RevisionInfoIndex.ContainsKey(FileVersionOfRevisionType.TipVersionOfCurrentRevision))
                    selectedVersionIndex = typeOfRevisionIndex2RevisionInfoIndex[FileVersionOfRevisionType.TipVersionOfCurrentRevision];
                else if (typeOfRevisionIndex2RevisionInfoIndex.ContainsKey(FileVersionOfRevisionType.TipReleasedOfCurrentRevision))
                    selectedVersionIndex = typeOfRevisionIndex2RevisionInfoIndex[FileVersionOfRevisionType.TipReleasedOfCurrentRevision];
            }

            // DataSource is assigned once the full list is built, after the selection index is
            // known.
            revisionControl.DataSource = dateSource;
            return selectedVersionIndex;
        }

        /// <summary>
        /// Identical to SetRevisionContolDataSource except that it creates the Short row classes,
        /// so any change to the selection logic has to be made in both.
        /// </summary>
        public static int SetRevisionControlDataSourceShort(
            RevisionSelectionDropDownControl revisionControl,
            FileVersion fileVersion,
            bool showLatest)
        {
            var fileRevisionReps = RequestWrapper.GetAllFileRevisionRepresentatives(fileVersion);

            if (fileRevisionReps.Count == 0)
                return -1;

            var dateSource = new List<RevisionSelectionDropDownControl.IDataRow>();
            if (showLatest)
            {
                dateSource.Add(new RevisionSelectionDropDownControl.ShortGenericDataRow(Resource.Latest,
                    fileRevisionReps[0].LifecycleInfo.StateName));
            }

            var selectedVersionIndex = -1;
            var index = showLatest ? 0 : -1;
            var typeOfRevisionIndex2RevisionInfoIndex =
                new Dictionary<FileVersionOfRevisionType, int>();
            foreach (var fileRevisionRep in fileRevisionReps)
            {
                ++index;
                dateSource.Add(new RevisionSelectionDropDownControl.ShortFileVersionsDataRow(fileRevisionRep));
                if (fileRevisionRep.Id == fileVersion.VersionId)
                    selectedVersionIndex = index;
                if (fileRevisionRep.RevisionInfo.Order.Equals(fileVersion.RevisionInfo.Order))
                {
                    if (fileRevisionRep.RevisionInfo.IsTipVersionOfCurrentRevision)
                        typeOfRevisionIndex2RevisionInfoIndex[FileVersionOfRevisionType.TipVersionOfCurrentRevision] = index;
                    if (fileRevisionRep.RevisionInfo.IsTipReleasedOfCurrentRevision)
                        typeOfRevisionIndex2RevisionInfoIndex[FileVersionOfRevisionType.TipReleasedOfCurrentRevision] = index;
                }
            }

            if (selectedVersionIndex == -1)
            {
                if (typeOfRevisionIndex2RevisionInfoIndex.ContainsKey(FileVersionOfRevisionType.TipVersionOfCurrentRevision))
                    selectedVersionIndex = typeOfRevisionIndex2RevisionInfoIndex[FileVersionOfRevisionType.TipVersionOfCurrentRevision];
                else if (typeOfRevisionIndex2RevisionInfoIndex.ContainsKey(FileVersionOfRevisionType.TipReleasedOfCurrentRevision))
                    selectedVersionIndex = typeOfRevisionIndex2RevisionInfoIndex[FileVersionOfRevisionType.TipReleasedOfCurrentRevision];
            }

            revisionControl.DataSource = dateSource;
            return selectedVersionIndex;
        }

        /// <summary>
        /// Reads Checked once and sets the matching 16-pixel image at scale 1.0 and its tooltip; it
        /// has to be called again whenever the checkbox state changes.
        /// </summary>
        public static void SetReleasedBiasedCheckbox(CheckButton releasedBiasedCheckbox, DevExpress.Utils.ToolTipController toolTip)
        {
            if (releasedBiasedCheckbox.Checked)
            {
                releasedBiasedCheckbox.ImageOptions.Image = WindowUtilities.ScaleImage(DocImages.GetImage(DocImages.ImageIds16.RefsOn), 1.0);
                toolTip.SetToolTip(releasedBiasedCheckbox, Resource.ReleasedBiasedToolTip);
            }
            else
            {
                releasedBiasedCheckbox.ImageOptions.Image = WindowUtilities.ScaleImage(DocImages.GetImage(DocImages.ImageIds16.RefsOff), 1.0);
                toolTip.SetToolTip(releasedBiasedCheckbox, Resource.NonReleasedBiasedToolTip);
            }
        }

        /// <summary>
        /// This method returns default released based option.
        /// 
        /// If 'latest' checkbox is checked, default released based option is false.
        /// 
        /// If it is not latest file version, does following steps.
        ///  1. If 'latest' checkbox is checked, returns false.
        ///  2. If not tip revision, returns true.
        ///  3. Otherwise, returns whether the state is 'consumable'.
        /// </summary>
        public static bool GetDefaultReleasedBiasedOption(FileVersion fileVersion, bool getLatest)
        {
            // For example, with getLatest false, a tip revision in a non-consumable state gives
            // false, while any non-tip revision gives true.
            if (getLatest)
                return false;

            // The cast to ILifecycleInfo is what exposes IsConsumable on the file version's
            // lifecycle info.
            return fileVersion.RevisionInfo.IsTipRevision ?
                                          ((Connectivity.Request.Foundation.Currency.ILifecycleInfo)fileVersion.LifecycleInfo).IsConsumable : true;
        }

        /// <summary>
        /// Keys of the fallback map built while filling the drop-down; each key holds the row index
        /// of that kind of version.
        /// </summary>
        private enum FileVersionOfRevisionType
        {
            TipVersionOfCurrentRevision,
            TipReleasedOfCurrentRevision,
        }
    }
}

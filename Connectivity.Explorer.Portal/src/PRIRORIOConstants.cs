/*
 * Holds string identifiers: command names for portal management and for manual push and pull, plus
 * keys for entity information. The keys form three groups (portal, mapping and mapping filter).
 * Each group has a waypoint name, a state key and attribute keys whose prefix repeats the state
 * key's initials, as PW.PI under PW.PortalInfo.
 */
using System;

namespace Connectivity.Explorer.Portal
{
    internal class PRIRORIOConstants
    {
        public const String ShowPortalsDialogCommand = "VaultSettings.ShowPortalsManagementDlg";

        /// <summary>
        /// Commands under the all-portals dialog share the VS.Portals.AllPortalsDlg prefix; the
        /// preview command uses the edit-portal dialog prefix instead.
        /// </summary>
        public const String NewPortalCommand = "VS.Portals.AllPortalsDlg.NewPortal";
        public const String EditPortalCommand = "VS.Portals.AllPortalsDlg.EditPortal";
        public const String CopyPortalCommand = "VS.Portals.AllPortalsDlg.CopyPortal";
        public const String DeletePortalCommand = "VS.Portals.AllPortalsDlg.DeletePortal";
        public const String ShowPreviewDialogCommand = "VS.Portals.EditPortalDlg.PreviewFilteredData";

        public const String ManualPushCommand = "VaultClient.ManualPush";
        public const String ManualPullCommand = "VaultClient.ManualPull";

        #region EntityInfoConstants

        public const String PortalWaypoint = "PortalWaypoint";
        public const String PortalState = "PW.PortalInfo";
        public const String PortalEnabledAttr = "PW.PI.Enabled";
        public const String PortalMappingCountAttr = "PW.PI.MappingCount";

        public const String MappingWaypoint = "MappingWaypoint";
        public const String MappingState = "MW.MappingInfo";
        public const String MappingApplySubfoldersAttr = "MW.MI.ApplySubfolders";
        public const String MappingActionTypeAttr = "MW.MI.ActionType";
        public const String MappingSyncTypeAttr = "MW.MI.SyncType";

        public const String MappingFilterWaypoint = "MappingFilterWaypoint";
        public const String MappingFilterState = "MFW.FilterInfo";
        public const String MappingFilterPropertyAttr = "MFW.FI.PropertyName";

        #endregion

    }
}

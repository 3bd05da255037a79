/*
 * Reads duplicate-search configuration and status from the analytics web service to build
 * dashboard state. The status check runs in order: service reachable, search enabled, then at
 * least one configured folder. Only a Healthy result fetches the search status and maps it to
 * DSDashboardData; every other status carries NoData. Any exception along the way becomes an Error
 * state holding the exception message.
 */
namespace Connectivity.Explorer.Analytics.Services
{
    using Connectivity.Application.VaultBase;
    using Connectivity.Explorer.Analytics.Models;
    using Connectivity.Explorer.Analytics.Models.Dashboard;
    using Autodesk.Connectivity.WebServices;
    using System;
    using System.Linq;
    using System.ServiceModel;

    internal class DashboardService
    {
        public DSComponentState GetDashboardState()
        {
            try
            {
                return GetDashboardStateInternal();
            }
            catch (Exception ex)
            {
                return new DSComponentState(UIStatus.Error, new ErrorInfoData(IsDebugMode(), ex.Message));
            }
        }

        /// <summary>
        /// Returns 0 when the service is unavailable or the configuration has no folder array.
        /// </summary>
        public int GetDSConfiguredFoldersCount()
        {
            if (IsAnalyticsServiceSupported(out DuplicateSearchConfiguration config))
            {
                return config.DuplicateSearchFolderConfigurationArray?.Length ?? 0;
            }

            return 0;
        }

        private DSComponentState GetDashboardStateInternal()
        {
            var uiStatus = GetDashBoardUIStatus();
            if (uiStatus != UIStatus.Healthy)
            {
                return new DSComponentState(uiStatus, Data.NoData);
            }

            var dupStatus = GetDuplicateSearchStatus();

            return new DSComponentState(UIStatus.Healthy, DSDashboardData.MapFrom(dupStatus));

        }

        private UIStatus GetDashBoardUIStatus()
        {
            if (IsAnalyticsServiceSupported(out DuplicateSearchConfiguration config))
            {
                if (!config.Enabled)
                {
                    return UIStatus.Disabled; //will be showing "See Settings" on UI
                }
                else if (!(config.DuplicateSearchFolderConfigurationArray?.Any() ?? false))
                {
                    return UIStatus.NoConfiguredFolder; //will be showing "Select Folders" on UI
                }
                else
                {
                    return UIStatus.Healthy; //will be proceeding to display real data / error / unavailable messages
                }
            }

            return UIStatus.ServerNotSupport;
        }


        private static DuplicateSearchStatus GetDuplicateSearchStatus()
        {
            DuplicateSearchStatus dupStatus = null;

            var connection = ConnectionManager.Instance.Connection;
            // Without a connection this returns null, which MapFrom then dereferences, ending in
            // an Error state via GetDashboardState.
            if (connection != null)
                dupStatus = ConnectionManager.Instance.Connection.WebServiceManager.AnalyticsService.GetDuplicateSearchStatus();

            return dupStatus;
        }

        /// <summary>
        /// Supported means a connection exists and the configuration call returned.
        /// EndpointNotFoundException counts as unsupported, and other exceptions reach the caller.
        /// </summary>
        private static bool IsAnalyticsServiceSupported(out DuplicateSearchConfiguration config)
        {
            bool isAnalyticsServiceSupported = false;
            config = null;
            try
            {
                var connection = ConnectionManager.Instance.Connection;
                if (connection != null)
                {
                    config = connection.WebServiceManager.AnalyticsService.GetDuplicateSearchConfiguration();
                    isAnalyticsServiceSupported = true;
                }
            }
            catch (EndpointNotFoundException)
            { }

            return isAnalyticsServiceSupported;
        }

        private static bool IsDebugMode()
        {
            bool isDebugMode = false;

            return isDebugMode;
        }
    }
}

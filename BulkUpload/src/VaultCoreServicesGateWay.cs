namespace BulkUpload
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Autodesk.Connectivity.WebServices;
	using Autodesk.DataManagement.Client.Framework.Currency;
	using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
    using Autodesk.DataManagement.Client.Framework.Vault.Internal;
    using ConnectionServiceMethods = Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods;
    using Autodesk.DataManagement.Client.Framework.Library;
    using BulkUpload.BApp;
    using Permis = Autodesk.Connectivity.WebServices.Permis;
    using DocumentServiceMethods = Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods.DocumentServiceMethods;
    using Autodesk.DataManagement.Client.Framework.Vault.Settings;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

    /// <summary>
    /// A static class that handles all data exchange between vault application services and this application.
    /// </summary>
    public static class VaultCoreServicesGateWay
	{
		private const String DOUBLE_BLANK = "  ";

		/// <summary>
		/// Defines the types of vault application permessions.
		/// </summary>
		/// <remarks>Associate with AdminController service method.</remarks>
		public enum AccessRights
		{
			/// <summary>
			/// Points to Read access.
			/// </summary>
			Read = 1,

			/// <summary>
			/// Points to Write access.
			/// </summary>
			Write = 2,

			/// <summary>
			/// Points to Delete access.
			/// </summary>
			Delete = 3,
		}

		/// <summary>
		/// Gets the roles of the specified user in the associated vault.
		/// </summary>
		/// <param name="userId">The local identifier of the Vault user.</param>
		/// <returns>Returns collection of user roles.</returns>
		public static Autodesk.Connectivity.WebServices.Role[] GetUserRoles(long userId)
			{
            try
            {
                // Roles are read through the shared login connection, so a user must be logged in
                // before this is called.
                return ConnectionServiceMethods.AdminServiceMethods.GetRolesByUserId(LoginHelper.Instance.Connection, userId);                
            }
            catch (Exception ex)
			{
                // Server, user and vault are logged to identify which connection failed; the
                // original exception is then rethrown unchanged.
                string message = "Host:" + LoginHelper.Instance.Connection.Server + "  " +
                                 "User name:" + LoginHelper.Instance.Connection.UserName + "  " +
                                 "Vault database name:" + LoginHelper.Instance.Connection.Vault;

                BApplication.Instance.LogFile.Log(message, ex);
                throw;
            }
		}

		/// <summary>
		/// Gets the permissions by user identifiers for the currently logged in user and associated vault.
		/// </summary>
		/// <returns>Collection of user permissions.</returns>
		public static Permis[] GetUserPermssions()
        {
            try
            {				
				// Always reads permissions for the logged-in user, not for an arbitrary user id.
				return ConnectionServiceMethods.AdminServiceMethods.GetPermissionsByUserId(LoginHelper.Instance.Connection, LoginHelper.Instance.Connection.UserID);
            }
			catch (Exception ex)
			{				
				BApplication.Instance.LogFile.Log(ex.ToString(), Logger.LogLevel.Error);
				throw;
			}
		}

        /// <summary>
        /// Gets a boolean value indicating whether file name unique has been apllied to the vault.
        /// </summary>
        /// <param name="vdfConn">Contain vault information</param>
        /// <returns>Returns true file name unique true else false</returns>
        public static bool IsUniqueFileNameApplied(Connection vdfConn)
        {
            try
            {
                return DocumentServiceMethods.Instance.GetUniqueFileNameRequired(vdfConn);
            }
            catch (Exception ex)
            {
                string message = "Host:" + vdfConn.Server + "  " +
                                "User name:" + vdfConn.UserName + "  " +
                                "Vault database name:" + vdfConn.Vault;
                BApplication.Instance.LogFile.Log(message, ex);
                // The original exception is replaced by one carrying only the parsed message, so
                // callers lose the original type and stack trace.
                throw new Exception(ExceptionParser.GetMessage(ex));
            }
        }

        /// <summary>
        /// Gets the list of group ids belongs to the user
        /// </summary>
        /// <param name="userId">User id</param>
        /// <returns>Array of Int64 collection</returns>
        public static Int64[] GetUserGroupIds(long userId)
        {
            List<Int64> groupIds;
            // Every group in the vault is loaded first, because membership is found by scanning
            // each group's user list.
            List<Group> groups = new List<Group>(ConnectionServiceMethods.AdminServiceMethods.GetAllGroups(LoginHelper.Instance.Connection));

            // With no groups there is nothing to scan, so an empty array is returned without a
            // second service call.
            if (groups.Count > 0)
            {
                groupIds = new List<Int64>();
                groups.ForEach(group =>
                {
                    groupIds.Add(group.Id);
                });

                var groupInfoArray = new List<GroupInfo>(ConnectionServiceMethods.AdminServiceMethods.GetGroupInfosByGroupIds(LoginHelper.Instance.Connection, groupIds.ToArray()));

                // The list is reused: it held all group ids for the request and now collects only
                // the groups that contain the user.
                groupIds.Clear();


                groupInfoArray.ForEach(groupInfo =>
                {
                    // A group with no users comes back with a null Users list, so it is skipped.
                    if (groupInfo.Users != null)
                    {
                        foreach (User user in groupInfo.Users)
                        {
                            if (user.Id == userId)
                            {
                                // A group is added once for each matching entry in its user list,
                                // so the result can repeat an id if the list repeats the user.
                                groupIds.Add(groupInfo.Group.Id);
                            }
                        }
                    }
                });
                return groupIds.ToArray();
            }
            else
            {
                return new Int64[0];
            }

        }
	}
}

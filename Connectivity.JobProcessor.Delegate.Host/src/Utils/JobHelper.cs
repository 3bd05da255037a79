/*
 * Vault session helpers for the service host. LoginToVault opens a connection either through an
 * Autodesk account or with a username and password. TestVaultLogin checks credentials by logging
 * in and straight back out. ParseExceptionErrorMessage turns an exception into a message plus a
 * retry flag for job results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Connectivity.Common;
using Connectivity.Common.Vault;

namespace Connectivity.JobHandlers.Services.Utils
{
	public class JobHelper
	{
		public static Connection LoginToVault(string username, string password, string vaultname, string server, AuthenticationFlags type, IntPtr windowHandle)
		{
			try
			{
				VaultProductRequirements vaultProductRequirements = new VaultProductRequirements();
				// Only the Workgroup product is required; the other editions are accepted but not
				// demanded.
				vaultProductRequirements.Vault.Requirement = VaultProduct.Requirements.Optional;
				vaultProductRequirements.Workgroup.Requirement = VaultProduct.Requirements.Required;
				vaultProductRequirements.Collaboration.Requirement = VaultProduct.Requirements.Optional;
				vaultProductRequirements.Professional.Requirement = VaultProduct.Requirements.Optional;
				ConnectionManager.SetProductRequirements(vaultProductRequirements);
				Connection connection = null;
				// An empty vault name, which TestVaultLogin passes, forces the silent-login flag.
				if (vaultname == "")
				{
					type |= AuthenticationFlags.Silencelogin;
				}
				LogInResult logInResult = null;
				// Account sign-in is tried only when this flag is set. The credential login below
				// runs when that path was not taken or gave no result, and sends a null password
				// as an empty string.
				if ((type & AuthenticationFlags.LoginViaFgAuthentication) != 0)
				{
					IAutodeskAccount autodeskAccount = AutodeskAccount.Login(windowHandle);
					logInResult = ConnectionManager.LogIn(server, vaultname, autodeskAccount, type);
				}
				if (logInResult == null)
				{
					logInResult = ConnectionManager.LogIn(server, vaultname, username, (password == null) ? string.Empty : password, type);
				}
				if (logInResult.Success)
				{
					connection = logInResult.Connection;
					// The product name is recorded and post-sign-in setup runs only for a
					// non-null, connected connection.
					if (connection != null && connection.IsConnected)
					{
						CommonApp.ProductNameInternal = Process.GetCurrentProcess().ProcessName;
						new VaultConnectionManager().PostSignIn(connection);
					}
				}
				else
				{
					// On failure the first reported error message is thrown; if there is none, the
					// result's own exception is thrown.
					if (logInResult.ErrorMessages.Any<KeyValuePair<LogInResult.LogInErrors, string>>())
					{
						throw new ApplicationException(logInResult.ErrorMessages.First<KeyValuePair<LogInResult.LogInErrors, string>>().Value);
					}
					throw logInResult.Exception;
				}
				return connection;
			}
			catch (Exception ex)
			{
				LogHelper.Log(ex, ex.Message);
				Exception thrownException = ex;
				// A communication failure is replaced with a message naming the server. Every
				// other exception is logged and rethrown unchanged.
				if (ex is VaultServiceCommunicationException)
				{
					thrownException = new Exception(string.Format(Resource.CouldntFindDataManagementServices, server));
				}
				throw thrownException;
			}
		}

		public static void LogoutFromVault(Connection vaultConnection)
		{
			try
			{
				ConnectionManager.LogOut(vaultConnection);
				vaultConnection = null;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns true when login succeeds and writes the connection's UserName back into
		/// username. Any login failure returns false, and logout errors are ignored.
		/// </summary>
		public static bool TestVaultLogin(ref string username, string password, string server, AuthenticationFlags type, IntPtr handle)
		{
			bool result = false;
			try
			{
				Connection connection = LoginToVault(username, password, "", server, type, handle);
				result = true;
				username = connection.UserName;
				try
				{
					LogoutFromVault(connection);
				}
				catch
				{
				}
			}
			catch
			{
				result = false;
			}
			return result;
		}

		public static string ParseExceptionErrorMessage(Exception ex, out bool allowRetry)
		{
			// Retry is allowed by default; only a JobFrameworkException can turn it off.
			allowRetry = true;
			if (ex is JobFrameworkException frameworkException)
			{
				allowRetry = frameworkException.AllowRetry;
			}
			return ParseExceptionErrorMessage(ex);
		}

		public static string ParseExceptionErrorMessage(Exception ex)
		{
			try
			{
				// If the parser itself throws, the parser's own message is returned instead.
				return Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetMessage(ex);
			}
			catch (Exception parserException)
			{
				return parserException.Message;
			}
		}
	}
}

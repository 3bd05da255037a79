namespace BulkUpload
{
	using System;
	using Autodesk.DataManagement.Client.Framework.Currency;
	using Autodesk.DataManagement.Client.Framework.Vault.Internal;
	using Autodesk.DataManagement.Client.Framework.Vault.Settings;
	using System.Collections.Generic;
	using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
	using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

    /// <summary>
    /// Provides the most basic functionality to format strings and gets icon if available from associated resource file.
    /// </summary>
    public class ResourceUtil
    {
	    /// <summary>
	    /// Contains error codes that are possible when the system tries to access the vault.
	    /// </summary>
	    public enum VaultServiceErrorExceptionErrorCode
	    {
		    /// <summary>
		    /// Represents Unspecified environment.
		    /// </summary>
		    Unspecified = 0,
		    /// <summary>
		    /// Represents user doesn't have permission for a specific vault operation like accessing a folder or file etc.
		    /// </summary>
		    PermissionDenied = 303,
	    }

        /// <summary>
        /// One manager per instance; every lookup in this class and in derived classes goes through
        /// it.
        /// </summary>
        private System.Resources.ResourceManager m_resources;

		/// <summary>
		/// Initialize resource file with the specified parameters.
		/// </summary>
		/// <param name="resourceFileName">Name of the resource file.</param>
		/// <param name="assembly">Caller Assembly.</param>
		public ResourceUtil(string resourceFileName, System.Reflection.Assembly assembly)
		{
			// The base name must match the embedded resource name in the given assembly, or every
			// lookup falls back as if the string were missing.
			m_resources = new System.Resources.ResourceManager(resourceFileName, assembly);
		}

		/// <summary>
		/// Initializes resource file with the specific resource file.
		/// </summary>
		/// <param name="resourceSource">Represents the resource file.</param>
		public ResourceUtil(System.Type resourceSource)
		{
			// The resource base name and assembly are taken from the type, so the type must be the
			// one generated for the resource file.
			m_resources = new System.Resources.ResourceManager(resourceSource);
		}

		/// <summary>
		/// Gets the string from resources.
		/// </summary>
		/// <param name="name">Resource string identity.</param>
		/// <returns>Returns the resource string.</returns>
		private string GetStringFromResources(string name)
		{
			// Any lookup failure, including a missing resource set, is turned into null so callers
			// can apply their own fallback.
			try
			{
				return m_resources.GetString(name);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the string from the resource file.
		/// </summary>
		/// <param name="resourceName">Resource name.</param>
		/// <returns>Returns the string.</returns>
		public string GetString(string resourceName)
		{
			var s = GetStringFromResources(resourceName);
			if (s == null)
			{
				// Ten placeholders let Format still succeed with up to ten arguments when the
				// string is missing; for example "IDS_X" with values 5 and 7 gives "IDS_X:5 7"
				// followed by blanks for the unused slots.
				s = resourceName + ":{0} {1} {2} {3} {4} {5} {6} {7} {8} {9}";
			}
			return s;
		}

        /// <summary>
        /// Gets the string from the resource file, or null if it is not found.
        /// </summary>
        /// <param name="resourceName">Resource name.</param>
        /// <param name="overrideAssert">Not used.</param>
        /// <returns>Returns the string, or null.</returns>
        public string GetString(string resourceName, bool overrideAssert)
        {
            // Unlike the one-argument overload, this returns null when the name is missing, and
            // overrideAssert has no effect.
            return GetStringFromResources(resourceName);
        }

		/// <summary>
		/// Wraps given string with single quote.
		/// </summary>
		/// <param name="source">String to get wrapped.</param>
		/// <returns>Returns single quoted string.</returns>
		public static string GetSingleQuote(object source)
		{
			// A null source gives two quotes with nothing between them, because string.Format
			// writes null as empty.
			return string.Format("'{0}'", source);
		}

		/// <summary>
		/// Wraps given string with double quote.
		/// </summary>
		/// <param name="source">String to get wrapped.</param>
		/// <returns>Returns double quoted string.</returns>
		public static string GetDoubleQuote(object source)
		{
			return string.Format("\"{0}\"", source);
		}

		/// <summary>
		/// Re-arrange format with the specified settings.
		/// </summary>
		/// <param name="templateName">Name of the template.</param>
		/// <param name="values">List of variable items to use within format.</param>
		/// <returns>Returns string that confirms to new formatting.</returns>
		public string Format(string templateName, params object[] values)
		{
			// A missing template still formats through the ten-placeholder fallback, but an
			// existing template with more placeholders than values throws FormatException.
			return (string.Format(GetString(templateName), values));
		}

		/// <summary>
		/// Gets any object resource specific to assigned resource file.
		/// </summary>
		/// <param name="resourceName">Resource name.</param>
		/// <returns>Returns any given object resource.</returns>
		public object GetResource(string resourceName)
		{
			// Returns null when the name is not found; unlike GetString there is no fallback here.
			return m_resources.GetObject(resourceName);
		}

		/// <summary>
		///  Returns the message mapped to the given vault service error code.
		/// </summary>
		/// <param name="errorCode">Vault service error code.</param>
		/// <returns>Vault service error message.</returns>
		public static string GetVaultServiceErrorMessage(VaultServiceErrorExceptionErrorCode errorCode)
		{
			// The enum value is passed as its integer code, so PermissionDenied is sent as 303.
			var message = new VaultServiceErrorExceptionParser().GetMessage(Convert.ToInt32(errorCode));

			return message;
		}
    }
}

namespace Connectivity.AutoCAD.Forms
{
	/// <summary>
	/// Holds the current version and profile names.
	/// </summary>
	public class PreferenceProfile
	{
		#region Member Variables

		private static string m_CurrentVersion = ""; //Current version number, ie "12.3.0.0"
		private static string m_CurrentProfile = ""; //Current user profile name

		#endregion

		#region Properties
		/// <summary>
		/// Write-only; the values are read only through VersionAndProfileFilled.
		/// </summary>
		public static string CurrentVersion
		{
			set	{m_CurrentVersion = value;}
		}

		public static string CurrentProfile
		{
			set	{m_CurrentProfile = value;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Checks if the version and profile strings are filled.
		/// </summary>
		/// <returns>Returns true if both version and profile are set, false otherwise.</returns>
		public static bool VersionAndProfileFilled()
		{
			return (m_CurrentVersion.Length > 0) && (m_CurrentProfile.Length > 0);
		}
		#endregion
	}
}

using System;
using System.Configuration;
using Microsoft.Win32;
using System.Windows.Forms;
using System.IO.IsolatedStorage;
using System.IO;
using System.Xml.Serialization;

namespace JobProcessor
{
	/// <summary>
	/// This class houses the logic to fetch the config parameters from the app.config file
	/// at runtime.
	/// </summary>
	public class JobProcessorConfig
	{
		// singleton pattern
		private static JobProcessorConfig mTheJobProcessorConfig;
		private const string StartOnWindowsLogonRegistryName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
		private const string AppRegistryName = "JobProcessor";
		private const string IsolatedStorage_CredentialsPathName = "userSettings.credentials_v1.0";

		// member fields
		Credentials mCredentials;
		private int m_logLevel;
        /// <summary>
        /// Default is ten minutes, kept unless PeriodInMinutes holds a positive number.
        /// </summary>
        private int m_periodInMilliseconds = 600000;

		private JobProcessorConfig()
		{
            double periodInMinutes;
            if (double.TryParse(ConfigurationManager.AppSettings["PeriodInMinutes"], out periodInMinutes) && periodInMinutes > 0)
            {
                // For example, 1.5 minutes gives 90000 milliseconds.
                m_periodInMilliseconds = Convert.ToInt32(periodInMinutes * 60 * 1000);
            }

		    // A missing or unreadable value leaves the log level at 0.
		    int.TryParse(ConfigurationManager.AppSettings["LogLevel"], out m_logLevel);
		}

		public static JobProcessorConfig Instance
		{
			get
			{
				// Lazy creation with no lock; the first caller's read of app settings fixes both
				// values for the process.
				if (mTheJobProcessorConfig == null)
				{
					mTheJobProcessorConfig = new JobProcessorConfig();
				}

				return mTheJobProcessorConfig;
			}
		}

        public string ClientName
        {
            get
            {
                // The vault reserves and unreserves jobs under this name, so two processes on the
                // same computer share reservations.
                return SystemInformation.ComputerName;
            }
        }

		public Credentials UserCredentials
		{
			get
			{
				if (mCredentials == null)
				{
					// A failed load leaves the field null, so each read tries the file again.
					LoadCredentials();
				}

				return mCredentials;
			}
			set
			{
				// Setting the value saves it straight away; null is kept in memory but leaves the
				// stored file unchanged.
				mCredentials = value;
				SaveCredentials();
			}
		}

		public bool StoredCredentialsExist
		{
			get
			{
				// Any failure, including a missing file or store, counts as no stored credentials.
				try
				{
					IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForAssembly();
					// only tests whether the credentials file can be opened
					using (IsolatedStorageFileStream isoFileStream = new IsolatedStorageFileStream(
						IsolatedStorage_CredentialsPathName, FileMode.Open, isoFile))
					{
						using (StreamReader reader = new StreamReader(isoFileStream))
						{
						}
					}
				}
				catch
				{
					return false;
				}

				return true;
			}
		}

		private void LoadCredentials()
		{
			try
			{
				IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForAssembly();
				IsolatedStorageFileStream isoFileStream =
					new IsolatedStorageFileStream(IsolatedStorage_CredentialsPathName, FileMode.Open, isoFile);
				XmlSerializer serializer = new XmlSerializer(typeof(Credentials));

				// A damaged or unreadable file gives null credentials instead of an exception.
				mCredentials = (Credentials)serializer.Deserialize(isoFileStream);
				isoFileStream.Close();
			}
			catch
			{
				mCredentials = null;
			}
		}

		private void SaveCredentials()
		{
			if (mCredentials != null)
			{
				IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForAssembly();
				IsolatedStorageFileStream isoFileStream =
					new IsolatedStorageFileStream(IsolatedStorage_CredentialsPathName, FileMode.Create, isoFile);
				XmlSerializer serializer = new XmlSerializer(typeof(Credentials));

				serializer.Serialize(isoFileStream, mCredentials);
				isoFileStream.Close();
			}
		}

		/// <summary>
		/// Get/Set whether or not we should start on Windows login by modifying the registry
		/// </summary>
		public bool ExecuteAtWindowsLogin
		{
			get
			{
				RegistryKey runRegKey = Registry.CurrentUser.OpenSubKey(StartOnWindowsLogonRegistryName);
				// Any non-string value counts as not set.
				if (runRegKey.GetValue(AppRegistryName) as string == null)
				{
					return false;
				}

				return true;
			}
			set
			{
				// Opened for writing so the value can be set or removed.
				RegistryKey runRegKey = Registry.CurrentUser.OpenSubKey(StartOnWindowsLogonRegistryName, true);

				// get current fname
				string fname = AppDomain.CurrentDomain.FriendlyName.Replace(".vshost", "");

				// build up the path to this executable
				string startAppPathname = AppDomain.CurrentDomain.BaseDirectory +
					fname;

				if (value)
				{
					// create key in registry
					runRegKey.SetValue(AppRegistryName, startAppPathname);
				}
				else
				{
					// remove value from registry
					if (runRegKey.GetValue(AppRegistryName) != null)
					{
						// Checked first because DeleteValue throws when the value is missing.
						runRegKey.DeleteValue(AppRegistryName);
					}
				}
			}
		}

        /// <summary>
        /// Pull out periodInMilliseconds at start so we don't have to 
        /// worry about duplicate calls to ConfigurationManager.
        /// </summary>
        public int PeriodInMilliseconds
        {
            get
            {
                return m_periodInMilliseconds;
            }
        }

        /// <summary>
        /// Pull out logging at start so we don't have to 
        /// worry about duplicate calls to ConfigurationManager.
        /// </summary>
        public int LogLevel
        {
            get
            {
                return m_logLevel;
            }
        }

	}

}

/*
 * Defines the job processor's plain data types: an authentication option that pairs a flag with a
 * display name, two exception types for dispatch and handler errors, XML-serializable credentials,
 * and a Job that implements IJob. Credentials holds the password in clear text in memory, but
 * exposes it to the XML serializer only through EncryptedPassword. That property protects the
 * value on read and unprotects it on write, using the current Windows user's data protection
 * scope. Job has only getters, so its values are fixed by its constructors.
 */
using System;
using System.Collections.Generic;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.Connectivity.JobProcessor.Extensibility;

namespace JobProcessor
{
    public class AuthenticationType
    {
        public AuthenticationType(AuthenticationFlags type, string name)
        {
            Name = name;
            AuthType = type;
        }
        public string Name { get; private set; }
        public AuthenticationFlags AuthType { get; private set; }
    }

	/// ************************************************************************
	/// 
	/// <summary>
	/// Job Dispatch error
	/// </summary>
	/// ************************************************************************
	public class JobDispatchException : Exception
	{
		public JobDispatchException(string msg) : base(msg)
		{
		}
	}

	/// ************************************************************************
	/// 
	/// <summary>
	/// Job handler error
	/// </summary>
	/// ************************************************************************
	public class JobHandlerException : Exception
	{
		public JobHandlerException(string msg) : base(msg)
		{
		}
	}

    [Serializable]
	public class Credentials
    {
        private string m_server;
        private string m_user;
        private string m_password;
		private AuthenticationFlags m_authType;

		/// <summary>
		/// The XML serializer needs this parameterless constructor. The fields stay null, and the
		/// auth type keeps its default, until the serializer sets the properties.
		/// </summary>
		public Credentials()
        {
        }

		public Credentials(string user, string password, string server, AuthenticationFlags authType)
        {
            m_server = server;
            m_user = user;
            m_password = password;
            m_authType = authType;
        }

		[System.Xml.Serialization.XmlElement("Server")]
		public string Server
		{
			get { return m_server; }
			set { m_server = value; }
		}

		[System.Xml.Serialization.XmlElement("UserName")]
		public string UserName
        {
			get { return m_user; }
			set { m_user = value; }
		}

		/// <summary>
		/// Password is kept out of the XML so that only the protected form is written. With no
		/// setter, a deserialized password comes in through the EncryptedPassword setter.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public string Password
		{
			get { return m_password; }
		}

		/// <summary>
		/// The serializer reads this getter to write the Password element and calls the setter when
		/// loading. The CurrentUser scope ties the stored value to the Windows user who wrote it.
		/// </summary>
		[System.Xml.Serialization.XmlElement("Password")]
		public string EncryptedPassword
        {
			get { return EncryptPassword(m_password); }
			set { m_password = DecryptPassword(value); } 
		}

		[System.Xml.Serialization.XmlElement("AuthType")]
		public AuthenticationFlags AuthType
        {
			get { return m_authType; }
			set { m_authType = value; }
        }

        static private string EncryptPassword(string clearPw)
        {
            return Autodesk.DataManagement.Client.Framework.Internal.Security.
				Protect(clearPw, System.Security.Cryptography.DataProtectionScope.CurrentUser);
		}

		static private string DecryptPassword(string cryptPw)
        {
            return Autodesk.DataManagement.Client.Framework.Internal.Security.
				Unprotect(cryptPw, System.Security.Cryptography.DataProtectionScope.CurrentUser);
        }
	}

    public class Job : IJob
	{
		private long mId;
        private string mVaultName;
		private string mDescription;
		private string mJobType;
		private int mPriority;
        private Dictionary<string, string> mParams;

		/// <summary>
		/// With this constructor, Id is -1, the type is "Unknown", the parameter map is empty and
		/// the priority is 10. VaultName and Description stay null.
		/// </summary>
		public Job()
		{
			mId = -1;
			mJobType = "Unknown";
			mParams = new Dictionary<string, string>();
			mPriority = 10;
		}

        public Job(string jobType, long id, string vaultName, Dictionary<string, string> parms, string description, int priority)
		{
			mId = id;
            mVaultName = vaultName;
			mJobType = jobType;
			// The caller's dictionary is stored without copying, so later changes the caller makes
			// to it show through Params.
			mParams = parms;
			mDescription = description;
			mPriority = priority;
		}

		public long Id
		{
			get { return mId; }
		}

		/// <summary>
		/// The Type of the job i.e. CheckIn or PrintJob
		/// </summary>
		public string JobType
		{
			get { return mJobType; }
		}

		/// <summary>
		/// The description of the job.  Can be Null or String.Empty.
		/// </summary>
		public string Description
		{
			get { return mDescription; }
		}

        public string VaultName
		{
			get { return mVaultName; }
		}

		/// <summary>
		/// The job priority
		/// </summary>
		public int Priority
		{
			get { return mPriority; }
		}

		/// <summary>
		/// The parameters that were setup for the job.
		/// </summary>
		public Dictionary<string, string> Params
		{
			get { return mParams; }
		}
	}
}

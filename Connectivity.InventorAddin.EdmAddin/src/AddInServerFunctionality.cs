using Inventor;
using Autodesk.DataManagement.Client.Framework.Internal.Automation;
using System.IO;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using System;

namespace Connectivity.InventorAddin.EdmAddin
{
   /// <summary>
   /// Provides transcript support for a connection status change command.
   /// </summary>
   internal class EdmStatusChangeDefinition : EdmChangeDefinition
   {
      /// <summary>
      /// Replaced with a new request on every replay, so no state carries over from one replay to
      /// the next.
      /// </summary>
      protected StatusRequest m_statusRequest;

      public EdmStatusChangeDefinition(Inventor.Application application)
      {
         m_inventorApp = application;
      }

      protected override void OnReplay(NameValueMap Context, out ChangeProcessor changeProcessor)
      {
         // The request is built fresh and flagged as a replay before it executes, so its OnExecute
         // takes the replay path.
         m_statusRequest = new StatusRequest();
         m_statusRequest.IsTranscriptReplay = true;
         ExecuteChangeRequest(m_statusRequest, out changeProcessor);
      }
   }

   /// <summary>
   /// Provides transcript support for a connection options change command.
   /// </summary>
   internal class EdmConnOptionsChangeDefinition : EdmChangeDefinition
   {
      protected ConnectionOptionsRequest m_connOptionsRequest;

      public EdmConnOptionsChangeDefinition(Inventor.Application application)
      {
         m_inventorApp = application;
      }

      protected override void OnReplay(NameValueMap Context, out ChangeProcessor changeProcessor)
      {
         // Same pattern as the status command: a fresh request flagged as a replay on each call.
         m_connOptionsRequest = new ConnectionOptionsRequest();
         m_connOptionsRequest.IsTranscriptReplay = true;
         ExecuteChangeRequest(m_connOptionsRequest, out changeProcessor);
      }
   }

   /// <summary>
   /// Provides transcript support for a vault login change command.
   /// </summary>
   internal class VaultLoginChangeDefinition : EdmChangeDefinition
   {
      protected VaultLoginRequest m_vaultLoginRequest;

      public VaultLoginChangeDefinition(Inventor.Application application)
      {
         m_inventorApp = application;
      }

      protected override void OnReplay(NameValueMap Context, out ChangeProcessor changeProcessor)
      {
         // The flag must be set before ExecuteChangeRequest runs. VaultLoginRequest.OnExecute does
         // nothing unless IsTranscriptReplay is true.
         m_vaultLoginRequest = new VaultLoginRequest();
         m_vaultLoginRequest.IsTranscriptReplay = true;
         ExecuteChangeRequest(m_vaultLoginRequest, out changeProcessor);
      }
   }

   /// <summary>
   /// Provides transcript support for a vault logout change command.
   /// </summary>
   internal class VaultLogoutChangeDefinition : EdmChangeDefinition
   {
      protected VaultLogoutRequest m_logoutRequest;

      public VaultLogoutChangeDefinition(Inventor.Application application)
      {
         m_inventorApp = application;
      }

      protected override void OnReplay(NameValueMap Context, out ChangeProcessor changeProcessor)
      {
         // A fresh request per replay. VaultLogoutRequest signs out of the vault, because its
         // VaultLogout is true.
         m_logoutRequest = new VaultLogoutRequest();
         m_logoutRequest.IsTranscriptReplay = true;
         ExecuteChangeRequest(m_logoutRequest, out changeProcessor);
      }
   }

   /// <summary>
   /// Provides transcript support for a content login change command.
   /// </summary>
   internal class ContentLoginChangeDefinition : EdmChangeDefinition
   {
      protected ContentLoginRequest m_contentLoginRequest;

      public ContentLoginChangeDefinition(Inventor.Application application)
      {
         m_inventorApp = application;
      }

      protected override void OnReplay(NameValueMap Context, out ChangeProcessor changeProcessor)
      {
         // The flag must be set before ExecuteChangeRequest runs. ContentLoginRequest.OnExecute
         // does nothing unless IsTranscriptReplay is true.
         m_contentLoginRequest = new ContentLoginRequest();
         m_contentLoginRequest.IsTranscriptReplay = true;
         ExecuteChangeRequest(m_contentLoginRequest, out changeProcessor);
      }
   }

   /// <summary>
   /// Provides transcript support for a content logout change command.
   /// </summary>
   internal class ContentLogoutChangeDefinition : EdmChangeDefinition
   {
      protected ContentLogoutRequest m_logoutRequest;

      public ContentLogoutChangeDefinition(Inventor.Application application)
      {
         m_inventorApp = application;
      }

      protected override void OnReplay(NameValueMap Context, out ChangeProcessor changeProcessor)
      {
         // A fresh request per replay. ContentLogoutRequest signs out of the content server,
         // because its VaultLogout is false.
         m_logoutRequest = new ContentLogoutRequest();
         m_logoutRequest.IsTranscriptReplay = true;
         ExecuteChangeRequest(m_logoutRequest, out changeProcessor);
      }
   }

   /// <summary>
   /// Represents a transcript-based change to the vault connection information.
   /// </summary>
   internal class LoginRequest : EdmChangeRequest
   {
      /// <summary>
      /// These are element names for the transcript XML written by ContentLoginRequest.OnWrite.
      /// Renaming one changes the recorded format.
      /// </summary>
      protected string m_kUserName = "UserName";
      protected string m_kPassword = "Password";
      protected string m_kServer = "Server";
      protected string m_kVault = "Vault";
      protected string m_kIsAnonymous = "Anonymous";
      protected string m_kIsWinAuth = "WindowsAuthentication";
      /// <summary>
      /// The fields start empty, so the sign-in branches that need a server are skipped until
      /// something fills m_server.
      /// </summary>
      protected string m_userName = string.Empty;
      protected string m_password = string.Empty;
      protected string m_server = string.Empty;
      protected string m_vault = string.Empty;
      protected bool m_isAnonymous = false;
      protected bool m_isWinAuth = false;

      /// <summary>
      /// Initializes a new instance of LoginRequest 
      /// </summary>
      public LoginRequest()
      {
      }

      /// <summary>
      /// Gets a value indicating whether a replayed sign-in also signs in to EDM.
      /// </summary>
      public virtual bool SignEdm
      {
         // The base class signs in to EDM too. The vault and content requests override this.
         get { return true; }
      }

      /// <summary>
      /// Gets a value indicating whether this request is for vault or content source login.
      /// </summary>
      public virtual bool VaultLogin
      {
         // The base class defaults to vault sign-in. Subclasses override this to choose the
         // target.
         get { return true; }
      }

      /// <summary>
      /// Logs in.
      /// </summary>
      public override void OnExecute(_Document doc, NameValueMap Context)
      {
         // Outside replay this does nothing; interactive runs sign in through the normal UI.
         if (IsTranscriptReplay)
         {
            // Its result is not checked. The server test below decides which path is taken.
            LoadVaultTestConfig();

            // A non-empty server means the config file supplied at least an address, so the
            // sign-in runs without dialogs. Any other outcome falls back to the interactive path.
            if (m_server != null && m_server.Length > 0)
            {
               // Load the credentials from the test config file.
               // Note: Review your particular security requirement concerning storing of credential in an external file. 
               //       The is an example only, and is an insecure way to store credentials.
               EdmSecurity.Instance.SignInWithParameters(m_userName, m_password, m_vault, m_server,
                  m_isAnonymous, m_isWinAuth, false, SignEdm, VaultLogin);
            }
            else
            {
               // No server, login via dialog (typical interactive command script case).
               EdmSecurity.Instance.Login(VaultLogin, false, false, null);

               // Turn off automation so the dialogs will be displayed
               Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationManager.Instance().StopReplaying();
            }
         }
      }

      /// <summary>
      /// Reads transcript string.
      /// </summary>
      /// <param name="doc">current open document - ignored.</param>
      /// <param name="inPtr">Pointer to a transcript command line string.</param>
      /// <param name="Context">Context specific - ignored.</param>
      public override void OnRead(_Document doc, System.IntPtr inPtr, NameValueMap Context)
      {
         // A null pointer yields null, which is handled by the check below.
         string transcriptLine = Marshal.PtrToStringBSTR(inPtr);
         // An empty transcript line has nothing to replay, so automation is left off.
         if (transcriptLine == null || transcriptLine.Length < 1)
            return;

         // A failure to start replaying is swallowed, so a bad transcript line does not abort the
         // script.
         try
         {
            // Turn on automation for the transcript replay.
            Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationManager.Instance().StartReplaying(transcriptLine);
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Writes the document class information as an XML-formatted string.
      /// </summary>
      /// <param name="doc">current open document - ignored.</param>
      /// <param name="Context">Context specific - ignored.</param>
      /// <returns></returns>
      public override System.IntPtr OnWrite(_Document doc, NameValueMap Context)
      {
         // During replay nothing is recorded, so an empty string is written. Otherwise
         // StopRecording ends the recording and its result becomes the transcript text.
         string xmlString = IsTranscriptReplay ? string.Empty : Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationManager.Instance().StopRecording();
         // StringToBSTR allocates unmanaged memory, which the receiver must free with
         // SysFreeString.
         return Marshal.StringToBSTR(xmlString);
      }

      /// <summary>
      /// Creates XML formatted string
      /// </summary>
      /// <param name="element">Element name</param>
      /// <param name="data">Associated data</param>
      /// <returns>Appropriately formatted string</returns>
      protected string CreateXmlStringFromData(string element, string data)
      {
         // The data is concatenated without escaping. For example, ("UserName", "bob") gives
         // "<UserName>bob</UserName>", and a '<' or '&' in the data goes in raw.
         string xml = "<" + element + ">";
         xml += data;
         xml = xml + "</" + element + ">";
         return xml;
      }

      /// <summary>
      /// Load the credentials from the test config file.
      /// Note: Review your particular security requirement concerning storing of credential in an external file. 
      ///       The is an example only, and is an insecure way to store credentials.
      /// note: VaultTestConfig.xml
      ///      <?xml version="1.0" encoding="utf-8" ?>
      ///      <VaultTestConfig>
      ///        <Server>
      ///          <Address>SERVER_NAME</Address>
      ///          <Database>VAULT_NAME</Database>
      ///          <SearchFactory></SearchFactory>
      ///          <User>
      ///            <Name>USER_NAME</Name>
      ///            <Password>USER_PASSWORD</Password>
      ///          </User>
      ///        </Server>
      ///      </VaultTestConfig>
      /// </summary>
      /// <returns></returns>
      protected bool LoadVaultTestConfig()
      {
         const string testConfigEnv = "VaultTestConf";
         const string configVaultServer = @"VaultTestConfig/Server";
         const string configAddress = "Address";
         const string configDatabase = "Database";
         const string configUser = "User";
         const string configName = "Name";
         const string configPassword = "Password";

         string filePath = System.Environment.GetEnvironmentVariable(testConfigEnv);
         // An unset or empty variable means there is no config file. The method returns false and
         // leaves the fields untouched.
         if ((filePath == null) || (!(filePath.Length > 0))) 
            return false;
         else
         {
            TextReader tr = null;
            try
            {
               // Read the xml file with the server, vault and user credentials
               tr = new StreamReader(filePath);
               XmlDocument myDocument = new XmlDocument();
               myDocument.Load(tr);
               // If a node is missing, SelectSingleNode returns null and the next dereference
               // throws. The catch below absorbs it, so any fields already assigned keep their new
               // values.
               XmlNode vaultTestConfig = myDocument.SelectSingleNode(configVaultServer);
               
               m_server = vaultTestConfig.SelectSingleNode(configAddress).InnerText;
               m_vault =  vaultTestConfig.SelectSingleNode(configDatabase).InnerText;
               
               XmlNode user = vaultTestConfig.SelectSingleNode(configUser);
               m_userName = user.SelectSingleNode(configName).InnerText;
               m_password = user.SelectSingleNode(configPassword).InnerText;
               // Sign-in from the file is always named-user. The file has no way to request
               // anonymous or Windows authentication.
               m_isAnonymous = false;
               m_isWinAuth = false;
            }
            catch
            {
            }
            finally
            {
               // The reader is closed on every path, including a parse failure.
               if (tr != null)
                  tr.Close();
            }
            // Returns true whenever a path is set, whether or not the file was read.
            return true;
         }
      }      
   }

   /// <summary>
   /// Represents a transcript-based change to the vault connection information.
   /// </summary>
   internal class LogoutRequest : EdmChangeRequest
   {
      /// <summary>
      /// Initializes a new instance of LogoutRequest 
      /// </summary>
      public LogoutRequest()
      {
      }

      /// <summary>
      /// Gets a value indicating whether this request is for vault or content sourcelogout.
      /// </summary>
      public virtual bool VaultLogout
      {
         // The base class defaults to vault sign-out. Subclasses override this to choose the
         // target.
         get { return true; }
      }

      /// <summary>
      /// Logs out.
      /// </summary>
      public override void OnExecute(_Document doc, NameValueMap Context)
      {
         if (IsTranscriptReplay)
         {
            // The first argument picks vault (true) or content (false) sign-out.
            EdmSecurity.Instance.SignOut(VaultLogout, false);

            // Turn off automation so the dialogs will be displayed
            Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationManager.Instance().StopReplaying();
         }
      }

      /// <summary>
      /// Reads transcript string.
      /// </summary>
      /// <param name="doc">current open document - ignored.</param>
      /// <param name="inPtr">Pointer to a transcript command line string.</param>
      /// <param name="Context">Context specific - ignored.</param>
      public override void OnRead(_Document doc, System.IntPtr inPtr, NameValueMap Context)
      {
         // A null or empty transcript line leaves automation off.
         string transcriptLine = Marshal.PtrToStringBSTR(inPtr);
         if (transcriptLine == null || transcriptLine.Length < 1)
            return;

         try
         {
            // Turn on automation for the transcript replay.
            Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationManager.Instance().StartReplaying(transcriptLine);
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Writes the document class information as an XML-formatted string.
      /// </summary>
      /// <param name="doc">current open document - ignored.</param>
      /// <param name="Context">Context specific - ignored.</param>
      /// <returns></returns>
      public override System.IntPtr OnWrite(_Document doc, NameValueMap Context)
      {
         // Records nothing during replay. Otherwise StopRecording ends the recording and its text
         // is written.
         string xmlString = IsTranscriptReplay ? string.Empty : Autodesk.DataManagement.Client.Framework.Internal.Automation.AutomationManager.Instance().StopRecording();
         return Marshal.StringToBSTR(xmlString);
      }
   }

   /// <summary>
   /// Represents a transcript-based change to the server connection status dialog information.
   /// </summary>
   internal class StatusRequest : EdmChangeRequest
   {
      /// <summary>
      /// Initializes a new instance of StatusRequest.
      /// </summary>
      public StatusRequest()
      {
      }

      /// <summary>
      /// Show status dialog
      /// </summary>
      /// <param name="doc"></param>
      /// <param name="Context"></param>
      public override void OnExecute(_Document doc, NameValueMap Context)
      {
         // The dialog is shown on both replay and live runs, because there is no
         // IsTranscriptReplay check.
         EdmSecurity.Instance.StatusDialog();
      }

      /// <summary>
      /// Reads transcript string - not used.
      /// </summary>
      /// <param name="doc">current open document - ignored.</param>
      /// <param name="inStr">Pointer to a transcript command line string.</param>
      /// <param name="Context">Context specific - ignored.</param>
      public override void OnRead(_Document doc, System.IntPtr inStr, NameValueMap Context)
      {
      }

      /// <summary>
      /// Writes the document class information as an XML-formatted string.
      /// </summary>
      /// <param name="doc">current open document.</param>
      /// <param name="Context">Context specific - ignored.</param>
      /// <returns></returns>
      public override System.IntPtr OnWrite(_Document doc, NameValueMap Context)
      {
         // A zero pointer means this command writes no transcript data.
         return System.IntPtr.Zero;
      }
   }

   /// <summary>
   /// Represents a transcript-based change to the connection options dialog
   /// </summary>
   internal class ConnectionOptionsRequest : EdmChangeRequest
   {
      /// <summary>
      /// Initializes a new instance of ConnectionOptionsRequest.
      /// </summary>
      public ConnectionOptionsRequest()
      {
      }

      /// <summary>
      /// Show options dialog.
      /// </summary>
      /// <param name="doc"></param>
      /// <param name="Context"></param>
      public override void OnExecute(_Document doc, NameValueMap Context)
      {
         EdmSecurity.Instance.ConnectionOptionsDialog();
      }

      /// <summary>
      /// Reads transcript string - not used.
      /// </summary>
      /// <param name="doc">current open document - ignored.</param>
      /// <param name="inStr">Pointer to a transcript command line string.</param>
      /// <param name="Context">Context specific - ignored.</param>
      public override void OnRead(_Document doc, System.IntPtr inStr, NameValueMap Context)
      {
      }

      /// <summary>
      /// Writes the document class information as an XML-formatted string.
      /// </summary>
      /// <param name="doc">current open document.</param>
      /// <param name="Context">Context specific - ignored.</param>
      /// <returns></returns>
      public override System.IntPtr OnWrite(_Document doc, NameValueMap Context)
      {
         // A zero pointer means this command writes no transcript data.
         return System.IntPtr.Zero;
      }
   }

   /// <summary>
   /// Represents a transcript-based change to the vault login information
   /// </summary>
   internal class VaultLoginRequest : LoginRequest
   {
      /// <summary>
      /// Gets a value indicating whether a replayed sign-in also signs in to EDM.
      /// </summary>
      public override bool SignEdm
      {
         // Always false, so VaultLoginRequest signs in to the vault alone.
         get { return false; }
      }
   }

   /// <summary>
   /// Represents a transcript-based change to the content login information
   /// </summary>
   internal class ContentLoginRequest : LoginRequest
   {
      /// <summary>
      /// Gets a value indicating whether a replayed sign-in also signs in to EDM.
      /// </summary>
      public override bool SignEdm
      {
         // Always false, as for VaultLoginRequest.
         get { return false; }
      }

      /// <summary>
      /// Gets a value indicating whether this request is for vault or content source login.
      /// </summary>
      public override bool VaultLogin
      {
         // Always false, so ContentLoginRequest signs in to the content server.
         get { return false; }
      }

      /// <summary>
      /// Writes the document class information as an XML-formatted string.
      /// </summary>
      /// <param name="doc">current open document - ignored.</param>
      /// <param name="Context">Context specific - ignored.</param>
      /// <returns></returns>
      public override System.IntPtr OnWrite(_Document doc, NameValueMap Context)
      {
         // When recording, the current content sign-in preferences are captured. During replay,
         // the fields are written as they are.
         if (!IsTranscriptReplay)
         {
            // Update member variables
            EdmLoginPreferences prefs = EdmSecurity.Instance.GetContentLoginPreferences();
            m_userName = prefs.UserName;
            // The password is read from the preferences but never written out; the Password
            // element below is always empty.
            m_password = prefs.Password;
            m_server = prefs.Server;
            m_vault = prefs.VaultName;
            m_isAnonymous = prefs.Anonymous;
         }

         StringBuilder sb = new StringBuilder();
         sb.Append(CreateXmlStringFromData(m_kUserName, m_userName));
         sb.Append(CreateXmlStringFromData(m_kPassword, string.Empty));
         sb.Append(CreateXmlStringFromData(m_kServer, m_server));
         sb.Append(CreateXmlStringFromData(m_kVault, m_vault));
         // bool.ToString gives "True" or "False".
         sb.Append(CreateXmlStringFromData(m_kIsAnonymous, m_isAnonymous.ToString()));

         string xmlString = sb.ToString();

         return Marshal.StringToBSTR(xmlString);
      }
   }

   /// <summary>
   /// Represents a transcript-based change to the vault login information
   /// </summary>
   internal class VaultLogoutRequest : LogoutRequest
   {
      /// <summary>
      /// Gets a value indicating whether this request is for vault or content sourcelogout.
      /// </summary>
      public override bool VaultLogout
      {
         // Always true, so VaultLogoutRequest signs out of the vault.
         get { return true; }
      }
   }

   /// <summary>
   /// Represents a transcript-based change to the content login information
   /// </summary>
   internal class ContentLogoutRequest : LogoutRequest
   {
      /// <summary>
      /// Gets a value indicating whether this request is for vault or content sourcelogout.
      /// </summary>
      public override bool VaultLogout
      {
         // Always false, so ContentLogoutRequest signs out of the content server.
         get { return false; }
      }
   }
}

/*
 * Keeps one shared application object that holds the data and vault context, the log file and
 * Inventor-related flags, and creates it on first access to Instance. Creating it runs OnInit,
 * which builds a temp folder under the user profile, points the log file there and copies a
 * default Inventor project file into it if none exists. PreCheckInventorEngine either accepts a
 * configured Inventor server outright or probes the local install through the Apprentice server
 * and the registry, storing the results in the installed and supported flags.
 * SetInventorLocationToPathEnvVariable separately puts Inventor's bin folder at the front of this
 * process's PATH.
 */
using System;
using BulkUpload.Model;
using BulkUpload.Utils;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;

namespace BulkUpload.BApp
{
  public class BApplication
  {
    #region Constant
    /// <summary>
    /// Used by PreCheckInventorInstalled to cut the executable name from the full path read from
    /// the registry.
    /// </summary>
    const string Separator = @"\";
    #endregion
    #region Fields

    /// <summary>
    /// PreCheckInventorInstalled writes the detected Inventor major version into this shared
    /// object.
    /// </summary>
    DataCenter m_dataCenter = new DataCenter();
    VaultContext m_vaultContext = new VaultContext();
    private LogUtil m_logUtil = new LogUtil(); 
    /// <summary>
    /// Set once in OnInit and always ends with a backslash, so file names are appended to it
    /// directly.
    /// </summary>
    string m_tempPath = string.Empty;
    bool m_isInventorInstalled = false;
    bool m_isRequiredInventorVersionRegistered = false;
    private Boolean m_isCreateDWFAttachmentEnabled = false;
    private Boolean m_isUsingJobServerPublishDwf = false;
    static BApplication s_instance = null;

    string m_defaultInventorActiveProject = string.Empty;
    #endregion

    #region Property

    public DataCenter DataCenter
    {
      get { return m_dataCenter; }      
    }

    public VaultContext VaultContext
    {
      get { return m_vaultContext; }      
    }

    public LogUtil LogFile
    {
        get { return m_logUtil; }       
    }

    /// <summary>
    /// Returns the system temp folder, which is separate from m_tempPath where the log and default
    /// project are placed.
    /// </summary>
    public static string TempPath
    {
      get { return Path.GetTempPath(); }      
    }

    public string DefaultInventorActiveProject
    {
      get { return m_defaultInventorActiveProject; }
      set { m_defaultInventorActiveProject = value; }
    }

    public bool IsInventorInstalled
    {
        get { return m_isInventorInstalled; }
        set { m_isInventorInstalled = value; }
    }

    public bool IsRequiredInventorVersionRegistered
    {
        get { return m_isRequiredInventorVersionRegistered; }
        set { m_isRequiredInventorVersionRegistered = value; }
    }

    public Boolean IsCreateDWFAttachmentEnabled
    {
      get { return m_isCreateDWFAttachmentEnabled; }
      set { m_isCreateDWFAttachmentEnabled = value; }
    }

    public Boolean IsUsingJobServerPublishDwf
    {
      get { return m_isUsingJobServerPublishDwf; }
      set { m_isUsingJobServerPublishDwf = value; }
    }

    #endregion

    /// <summary>
    /// Private, so Instance is the only way to get an object, and its first call runs OnInit with
    /// its file system work and possible exceptions.
    /// </summary>
    private BApplication()
    {
        OnInit();
    }

    public static BApplication Instance
    {
      get
      {
        // The object is created lazily on first access, and every later call returns the same one.
        if (s_instance == null)
        {
            s_instance = new BApplication();
        }

        return s_instance;
      }
    }


    public void OnInit()
    {  
            string appDataDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            //Before vista an XP the temp were save at "..\Local Settings\Temp"
            m_tempPath = Path.GetDirectoryName(appDataDir) + @"\Local Settings\Temp\";
            
            //Set the log file to the new location that has right permission.
            string logFileName = "AutoloaderTrace" +
                string.Format("{0}", DateTime.Now.Year) +
                string.Format("{0:00}", DateTime.Now.Month) +
                string.Format("{0:00}", DateTime.Now.Day) +
                ".log";

            LogFile.FilePath = m_tempPath + logFileName;

            //If there is no Directory create one
            if (Directory.Exists(m_tempPath) == false)
            {          
                try
                {
                    Directory.CreateDirectory(m_tempPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), 
                      System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    // The error is shown to the user and then rethrown, so the Instance access
                    // that triggered OnInit fails as well.
                    throw;
                }
            }


            string defaultProjectFileName = GeneralUtils.ResourceUtil.GetString("IDS_DEFAULT_PROJECT_NAME")
              + GeneralUtils.ResourceUtil.GetString("IDS_PROJECT_FILENAME_EXTENSION");

            try
            {
                // Copying only when the file is missing keeps any project file already in the temp
                // folder from being overwritten.
                if (File.Exists(m_tempPath + defaultProjectFileName) == false)
                {
                    File.Copy(Application.StartupPath + @"\Designs.ipj", m_tempPath + defaultProjectFileName);
                }
            }
            catch (Exception ex)
            {   
                MessageBox.Show(ex.Message, GeneralUtils.ResourceUtil.GetString("IDS_ERRORDIALOG_CAPTION"), 
                  System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                throw;
            }
    }



    /// <summary>
    /// Find the Inventor's location from the Apprentice server, and add its bin folder to the "Path" environment. 
    /// Purpose:
    /// Some .dll cannot be found because they are not on the same directory as Inventor, 
    /// adding the location to PATH can save the trouble.
    /// </summary>
    public Boolean SetInventorLocationToPathEnvVariable()
    {
        Inventor.ApprenticeServerComponent objApprenticeServer = null;
        try
        {

          /* 
            * The ApprenticeServerComponent object is used to read Inventor part, assembly, presentation, and drawing files without 
            * creating an interactive instance of Inventor.
            */

          objApprenticeServer = new Inventor.ApprenticeServerComponentClass() ;
          // InstallPath is joined directly with "\\bin", so the result depends on whether
          // InstallPath already ends in a separator.
          string inventorLocation = objApprenticeServer.InstallPath + "\\bin";

          string systemPath = System.Environment.GetEnvironmentVariable("path");
          // Prepending makes Inventor's bin folder the first place searched, and the Process
          // target leaves the user and machine PATH unchanged.
          System.Environment.SetEnvironmentVariable("path", inventorLocation + ";" + systemPath, EnvironmentVariableTarget.Process);

          return true;
        }
        catch 
        {
          // Any failure, such as the Apprentice server not being available, is reported only as
          // false.
          return false;
        }  
        finally
        {
          // Runs on both the success and failure paths, releasing the COM object when it was
          // created.
          if (objApprenticeServer != null)
          {
            Marshal.ReleaseComObject(objApprenticeServer);
          }
        }
    }


    /// <summary>
    /// Check if Inventor is installed or the Inventor server is used.
    /// </summary>
    public Boolean PreCheckInventorEngine()
    {
      // When the configuration selects the Inventor server, the local install check is skipped and
      // neither flag is updated.
      if (DWFGenerator.DWFGeneratorConfig.Instance.UseInventorServer)
      {
        return true;
      }
      else
      {
        return PreCheckInventorInstalled();
      }
    }

    private Boolean PreCheckInventorInstalled()
    {
      /////////////////////////////////////////
      // check if Inventor is installed
      /////////////////////////////////////////
      Boolean installed = true;
      Boolean supported = true;
      bool is64BitMode = false;

      try
      {
        bool beta;
        bool notProduction;
        Inventor.SoftwareVersion objSofVersion;

        Inventor.ApprenticeServerComponent objApprenticeServer = new Inventor.ApprenticeServerComponentClass();
        objSofVersion = objApprenticeServer.SoftwareVersion;
        long major = objSofVersion.Major;
        notProduction = objSofVersion.NotProduction;
        beta = objSofVersion.BetaVersion;

        m_dataCenter.InventorVersion = major;

        // A missing ProgID registration marks Inventor as not installed, but the checks below
        // still run.
        Type inventor = System.Type.GetTypeFromProgID("Inventor.Application");
        if (null == inventor)
        {
          installed = false;
        }

        string keyName = @"Software\Autodesk\Inventor\Current Version";
        // If the key or the value is missing, the resulting exception goes to the catch and marks
        // Inventor as not installed.
        string fileName = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName).GetValue("Executable").ToString();

        // For a path ending in "\Inventor.exe" this yields "Inventor.exe"; with no backslash,
        // LastIndexOf returns -1 and the whole string is kept.
        string exeName = fileName.Substring(fileName.LastIndexOf(Separator) + 1);
        if (exeName != "Inventor.exe")
        {
          installed = false;
        }


        if (objSofVersion.Is64BitVersion)
          is64BitMode = true;

        // Only major versions 24, 25 and 26 are accepted, and only when the Apprentice server
        // reports a 64-bit version.
        if ((major == 26 || major == 25 || major == 24) && is64BitMode) // supported 64-bit Inventor versions
        {
          supported = true;
        }
        else
        {
          supported = false;
        }
      }
      catch
      {
          // Exceptions change only the installed flag, so any failure in the probing makes the
          // method return false.
          installed = false;
      }


      // Both flags are stored for the public properties before returning, and the result is true
      // only when both checks pass.
      m_isInventorInstalled = installed;
      m_isRequiredInventorVersionRegistered = supported;

      return (installed && supported);

    }      

  }

}

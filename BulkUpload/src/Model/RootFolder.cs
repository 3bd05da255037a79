using System;
using BulkUpload.Utils;

namespace BulkUpload.Model
{
    /// <summary>
    /// A root of the source tree, identified by a drive letter, a drive with colon, or a UNC share.
    /// </summary>
    public class RootFolder : SourceFolder
    {
        private string m_drive;			//For fast logic judgement

        private string m_UNCPath;//For display!!!!!

        private bool m_isLibrary;     //if the root folder is a Library

        private string m_vaultPath;   //If the folder is a library,it may have a vault path

        private bool m_isVaulted;     //if this folder is Vaulted

        /// <summary>
        /// Only set by the two-argument constructor; otherwise it keeps the enum's default value.
        /// </summary>
        private DataCenter.PathType m_pathType;

        public string Drive
        {
            get { return m_drive; }
            set { m_drive = value; }
        }

        public string UNCPath
        {
            get { return m_UNCPath; }
            set { m_UNCPath = value; }
        }

        public bool IsLibrary
        {
            get { return m_isLibrary; }
            set { m_isLibrary = value; }
        }

        public string VaultPath
        {
            get { return m_vaultPath; }
            set { m_vaultPath = value; }
        }

        public bool IsVaulted
        {
            get { return m_isVaulted; }
            set { m_isVaulted = value; }
        }

        public DataCenter.PathType PathType
        {
            get { return m_pathType; }
        }

        /// <summary>
        /// Always ends with a separator so child paths can be appended directly. Examples: C gives
        /// C:\, C: gives C:\, \\srv\share gives \\srv\share\, \ (the root of a path such as /tmp) stays \.
        /// Throws when Drive was never set.
        /// </summary>
        public override string FullPath
        {
            get
            {
                if (m_drive.Length == 1 && char.IsLetter(m_drive[0]))
                {
                    return m_drive + ":\\";
                }
                if (m_drive.Length == 2)
                {
                    return m_drive + "\\";
                }
                if (m_drive.StartsWith(@"\\") && !m_drive.EndsWith(@"\"))
                {
                    return m_drive + "\\";
                }
                return m_drive;
            }
        }

        public string UNCFullPath
        {
            get { return m_UNCPath; }
        }

        /// <summary>
        /// For network roots the first and last non-empty UNC segments are used; for
        /// \\srv\share\dir these are srv and dir. A UNC path with no non-empty segment would index
        /// -1 and throw. Mapped roots need a Drive of at least two characters.
        /// </summary>
        public string DisplayName
        {
            get
            {
                string sRet = Drive;
                if (DataCenter.PathType.enumTypeLocalPath != m_pathType)
                {
                    String[] sArray = UNCPath.Split('\\');
                    int iFirstNotNull = -1;			//-1 means there is no '\' in network path, it can not happen
                    int iLastNotNull = 0;

                    for (int i = 0; i < sArray.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(sArray[i]))
                        {
                            if (-1 == iFirstNotNull)
                            {
                                iFirstNotNull = i;
                            }
                            iLastNotNull = i;
                        }
                    }
                    String sServerName = sArray[iFirstNotNull];
                    String sHostName = sArray[iLastNotNull];
                    if (DataCenter.PathType.enumTypeMappedNetPath == m_pathType)
                    {
                        sRet = string.Format(GeneralUtils.ResourceUtil.GetString("IDS_MAPPED_LOACL_ROOTFOLDER"), sHostName, sServerName, Drive.Substring(0, 2));
                    }
                    else
                    {
                        sRet = string.Format(GeneralUtils.ResourceUtil.GetString("IDS_NET_ROOTFOLDER"), sHostName, sServerName);
                    }
                }
                return sRet;
            }
        }
        #region Constructor

        public RootFolder()
        { }

        /// <summary>
        /// The UNC form is computed once here and is not refreshed when Drive is changed later.
        /// </summary>
        public RootFolder(string strDrive)
        {
            Drive = strDrive;
            m_UNCPath = NormalizedPath.GetNormalizedUNCPath(strDrive);
        }

        public RootFolder(string strDrive, DataCenter.PathType pathType)
            : this(strDrive)
        {
            m_pathType = pathType;
        }

        #endregion
    }
}

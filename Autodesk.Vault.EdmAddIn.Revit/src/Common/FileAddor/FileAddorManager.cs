/*
 * Keeps a lazily built set of three file adders, a SharePathFileAddor, a RevitServerFileAddor and
 * a DefaultFileAddor. They are stored under the name each one reports, and also as a list sorted
 * from highest to lowest priority. PickupFileAddor walks that list and returns the first adder
 * whose IsSupport accepts the document, GetFileAddor looks one up by name, and GetDefaultAddor
 * returns the lowest-priority one. The list is built from the dictionary, so both hold the same
 * instances, created on the first read of either property.
 */
using Autodesk.Revit.DB;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Autodesk.Vault.EdmAddIn.Revit.RevitAddinUtils;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Vault.EdmAddIn.Revit.Common.FileAddor
{
    [ActiveClass(typeof(IFileAddorManager))]
    public class FileAddorManager : IFileAddorManager
    {
        private RevitCommonUtils.ILogger _logger;
        private RevitCommonUtils.IVDF _vdf;
        private RevitCommonUtils.IFileSystem _fileSystem;
        private RevitCommonUtils.IVaultFolder _vaultFolder;
        private RevitCommonUtils.IVaultFile _vaultFile;
        private IRevitDoc _revitDoc;
        private IRevitPath _revitPath;
        private IRevitDynamo _revitDynamo;
        private IFileSendorManager _fileSendorManager;
        private IUserDialog _userDialog;
        private IAppPreferences _appPreferences;

        // facilitate to cache file addors 
        private Dictionary<string, IFileAddor> m_fileAddorsDict = null;
        /// <summary>
        /// Sorted copy of the dictionary's values, built on the first read of FileAddorsList and
        /// reused after that.
        /// </summary>
        private List<IFileAddor> m_fileAddorsList = null;

        /// <summary>
        /// Only stores the dependencies; the adders that need them are built later, on the first
        /// use of FileAddorsDict.
        /// </summary>
        public FileAddorManager(RevitCommonUtils.ILogger logger, RevitCommonUtils.IVDF vdf, RevitCommonUtils.IFileSystem fileSystem,
            RevitCommonUtils.IVaultFolder vaultFolder,
            RevitCommonUtils.IVaultFile vaultFile,
            IRevitDoc revitDoc, IRevitPath revitPath, IRevitDynamo revitDynamo,
            IFileSendorManager fileSendorManager, IUserDialog userDialog, IAppPreferences appPreferences)
        {

            _logger = logger;
            _vdf = vdf;
            _fileSystem = fileSystem;

            _vaultFolder = vaultFolder;
            _vaultFile = vaultFile;
            _revitDoc = revitDoc;
            _revitPath = revitPath;
            _revitDynamo = revitDynamo;

            _fileSendorManager = fileSendorManager;
            _userDialog = userDialog;
            _appPreferences = appPreferences;
        }

        public IFileAddor PickupFileAddor(Document document)
        {
            // The list runs from highest to lowest priority, so the highest-priority adder that
            // supports the document wins; the result is null when none does.
            foreach (IFileAddor currFileAddor in FileAddorsList)
            {
                if (currFileAddor.IsSupport(document))
                {
                    return currFileAddor;
                }
            }
            return null;
        }

        public IFileAddor GetFileAddor(string fileAddorName)
        {
            // An unknown name yields null instead of throwing.
            if (FileAddorsDict.ContainsKey(fileAddorName))
            {
                return FileAddorsDict[fileAddorName];
            }

            return null;
        }

        public IFileAddor GetDefaultAddor()
        {
            // The list is sorted in descending priority, so Last returns the adder with the lowest
            // priority; the dictionary always receives three entries, so the list is not empty
            // here.
            return FileAddorsList.Last();
        }

        private IDictionary<string, IFileAddor> FileAddorsDict
        {
            get
            {
                if (null != m_fileAddorsDict) return m_fileAddorsDict;

                // Add throws if two adders report the same name, so the names returned by
                // GetFileAddorName must all differ.
                m_fileAddorsDict = new Dictionary<string, IFileAddor>();
                IFileAddor currFileAddor = new SharePathFileAddor(this, _logger, _fileSystem, 
                                                                  _vaultFolder, _vdf, _vaultFile,
                                                                  _revitDoc, _revitPath, _revitDynamo, _fileSendorManager, _appPreferences);
                m_fileAddorsDict.Add(currFileAddor.GetFileAddorName(), currFileAddor);
                currFileAddor = new RevitServerFileAddor();
                m_fileAddorsDict.Add(currFileAddor.GetFileAddorName(), currFileAddor);
                currFileAddor = new DefaultFileAddor(this, _logger, _fileSystem, 
                                                     _vaultFolder, _userDialog, _revitDoc, _fileSendorManager, _appPreferences);
                m_fileAddorsDict.Add(currFileAddor.GetFileAddorName(), currFileAddor);

                return m_fileAddorsDict;
            }
        }

        private List<IFileAddor> FileAddorsList
        {
            get
            {
                if (null != m_fileAddorsList) return m_fileAddorsList;

                m_fileAddorsList = FileAddorsDict.Values.ToList();

                m_fileAddorsList.Sort(FileAddorComparison);

                return m_fileAddorsList;
            }
        }

        private int FileAddorComparison(IFileAddor x, IFileAddor y)
        {
            // Subtracting x from y orders by descending priority: with x at 10 and y at 5 the
            // result is -5, so x sorts first.
            return (y.GetAddorPriority() - x.GetAddorPriority());
        }
    }
}

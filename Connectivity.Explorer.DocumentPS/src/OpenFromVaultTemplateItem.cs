/*
 * Provides a "browse the vault" entry. It fetches the vault root folder through the shared
 * connection and request executor, then opens the vault file picker there, filtered to report
 * templates. If exactly one file is selected, it becomes a vault TemplatePath. Cancelling, or any
 * other result count, returns null. ValidatePath returns false, so this entry itself never
 * validates.
 */
using System.Collections.Generic;

using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.Document;
using Connectivity.Request.Document.Request.Folder;
using Connectivity.Services.Document;
using System.IO;

namespace Connectivity.Explorer.DocumentPS
{
    public class OpenFromVaultTemplateItem : ITemplateItem
    {
        public OpenFromVaultTemplateItem()
        {

        }

        #region ITemplateItem Members

        public string DisplayPath
        {
            get 
            {
                return Resource.vaultTemplatePath;
            }
        }

        public TemplatePath GetSelectedPath()
        {
            TemplatePath templatePath = null;
            // The root folder is fetched first because the picker settings need it as the starting
            // CurrentFolder.
            GetRootFolder request = new GetRootFolder(ConnectionManager.Instance.Connection);
            RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
            Folder rootFolder = request.Result;

            List<Filter> filterList = new List<Filter>();
            Filter reportTemplateFilter = new Filter(Resource.reportTemplateFilter, Resource.reportTemplateFilterReg, ".rdlc");
            filterList.Add(reportTemplateFilter);

            SelectVaultEntityWrapper.Settings settings = new SelectVaultEntityWrapper.Settings()
            {
                Title = Resource.selectTemplateDialogTitle,
                FilterList = filterList,
                CurrentFolder = rootFolder,
                DisplayRestrictionsFormAction = DuplicateFileUtil.DisplayRestrictionsForm,
                Multiselect = false,
                PersistenceKey = "TransmittalReportControl"
            };

            SelectVaultEntityWrapper.Results results = new SelectVaultEntityWrapper().SelectVaultFiles(settings);
            if (!results.Cancelled)
            {
                FileVersion[] fileVersionArray = results.GetSelectedFilesAsFileVersionArray();
                // Multiselect is off, but the length check still stops an empty selection before
                // element zero is read.
                if (fileVersionArray.Length == 1)
                {
                    templatePath = new TemplatePath();
                    // Joins the first parent folder's full name, '/', and the file name. For
                    // example, folder Templates/Reports and file Report.rdlc give
                    // Templates/Reports/Report.rdlc.
                    templatePath.Path = fileVersionArray[0].File.ParentFolders[0].FullName + Path.AltDirectorySeparatorChar + fileVersionArray[0].File.Name;
                    templatePath.PathType = TemplatePathType.VaultPath;
                }
            }

            return templatePath;
        }

        public bool ValidatePath()
        {
            return false;
        }

        #endregion

        public override string ToString()
        {
            return this.DisplayPath;
        }
    }
}

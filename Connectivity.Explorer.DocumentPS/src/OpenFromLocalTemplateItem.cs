/*
 * Provides a "browse local files" entry. Choosing it opens a single-file dialog that starts in the
 * Report Templates folder beside the application, and turns the chosen file into a local
 * TemplatePath. If the dialog is cancelled, GetSelectedPath returns null, and callers must handle
 * that. ValidatePath returns false, so this entry itself never passes validation.
 */
using System;

using System.IO;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.DocumentPS
{
    public class OpenFromLocalTemplateItem : ITemplateItem
    {
        private const string TemplateFolderName = "Report Templates";

        public OpenFromLocalTemplateItem()
        {

        }

        #region ITemplateItem Members

        public string DisplayPath
        {
            get 
            {
                return Resource.localTemplatePath;
            }
        }

        public TemplatePath GetSelectedPath()
        {
            TemplatePath templatePath = null;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // The two resources are joined into one description|pattern pair, so the dialog
                // offers exactly one filter.
                dialog.Filter = Resource.reportTemplateFilter + "|" + Resource.reportTemplateFilterReg;
                dialog.DefaultExt = ".rdlc";
                dialog.FilterIndex = 0;
                dialog.Title = Resource.selectTemplateDialogTitle;
                dialog.Multiselect = false;
                // The folder is built from the application's base directory, so the starting
                // folder does not depend on the current working directory.
                dialog.InitialDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TemplateFolderName);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    templatePath = new TemplatePath();
                    templatePath.PathType = TemplatePathType.LocalPath;
                    templatePath.Path = dialog.FileName;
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

/*
 * Wraps a template path that was already chosen in the vault so it can be listed and chosen again.
 * The constructor accepts only vault-typed paths, and validation asks the server, through the
 * shared request executor, whether a file exists at that path.
 */
using System;

using Connectivity.Request.Document.Request.File;
using Connectivity.Services.Document;
using Connectivity.Common;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.DocumentPS
{
    public class VaultTemplateItem : ITemplateItem
    {
        public VaultTemplateItem(TemplatePath templatePath)
        {
            // A null templatePath fails here with NullReferenceException rather than
            // ArgumentException.
            if (templatePath.PathType != TemplatePathType.VaultPath)
            {
                throw new ArgumentException("templatePath has a wrong PathType.");
            }
            this.m_templatePath = templatePath;
        }

        private TemplatePath m_templatePath;

        #region ITemplateItem Members

        public string DisplayPath
        {
            get
            {
                return this.m_templatePath.Path;
            }
        }

        public TemplatePath GetSelectedPath()
        {
            return this.m_templatePath;
        }

        public bool ValidatePath()
        {
            // Any exception from the connection or the lookup is reported as an invalid path
            // instead of reaching the caller.
            try
            {
                FindFileByPath request = new FindFileByPath(ConnectionManager.Instance.Connection, this.m_templatePath.Path);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(request);
                // A null Result means no file was found at the stored path.
                return (request.Result != null);
            }
            catch
            {
                return false;
            }
        }

        #endregion

        public override string ToString()
        {
            return this.DisplayPath;
        }
    }
}

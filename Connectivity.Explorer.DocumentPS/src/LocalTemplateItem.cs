/*
 * Wraps a template path that was already chosen on the local disk so it can be listed and chosen
 * again. The constructor rejects any path whose type is not local, and ValidatePath only checks
 * that the file still exists.
 */
using System;
using System.IO;

namespace Connectivity.Explorer.DocumentPS
{
    public class LocalTemplateItem : ITemplateItem
    {
        public LocalTemplateItem(TemplatePath templatePath)
        {
            // Reading PathType dereferences the argument, so a null templatePath throws
            // NullReferenceException here rather than ArgumentException.
            if (templatePath.PathType != TemplatePathType.LocalPath)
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
            return File.Exists(this.m_templatePath.Path);
        }

        #endregion

        public override string ToString()
        {
            return this.m_templatePath.Path;
        }
    }

}

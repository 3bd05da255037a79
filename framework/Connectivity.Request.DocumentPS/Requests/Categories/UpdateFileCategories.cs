/*
 * Sends one server call that sets the categories of several files, pairing files and categories by
 * list position. The returned server files are converted into the request layer's file objects as
 * Result. Here FileIteration is an alias for the document services' File type.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Connectivity.Request.Common;
using Connectivity.Request.DocumentPS.Requests.Lifecycles;
using Connectivity.Request.Runtime;
using FileIteration = Connectivity.Services.Document.File;

namespace Connectivity.Request.DocumentPS.Requests.Categories
{
    /// <summary> Gives each file the category at the same position; the result is the files after the change. </summary>
    public class UpdateFileCategories : CommonRequest<List<FileIteration>>
    {
        private readonly Connection m_connection;
        private readonly List<FileIteration> m_files;
        private readonly List<EntityCategory> m_categories;
        private readonly string m_comment;

        public UpdateFileCategories(Connection connection, List<FileIteration> files, List<EntityCategory> categories, string comment)
        {
            m_connection = connection;
            m_files = files;
            m_categories = categories;
            m_comment = comment;
        }

        public override void Execute(RequestContext context)
        {
            // Compares the two list lengths before any server call is made.
            LifecycleRequestUtils.CheckSameCount(m_files.Count, m_categories.Count, "category");
            // Files go by master id and categories by ID, in list order, so files[0] takes
            // categories[0], files[1] takes categories[1], and so on. The comment is passed
            // through unchanged.
            Result = LifecycleRequestUtils.ToFiles(m_connection, m_connection.WebServiceManager.DocumentServiceExtensions.UpdateFileCategories(
                m_files.Select(f => f.MasterId).ToArray(), m_categories.Select(c => c.ID).ToArray(), m_comment));
        }
    }
}

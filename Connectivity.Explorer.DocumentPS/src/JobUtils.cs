/*
 * Finds the Vault file a job refers to. It reads a file version id from the job's parameters, then
 * fetches that version through DocServices on the explorer's current connection.
 * GetFileVersionIdFromJob only parses parameters and can be used on its own. GetFileFromJob calls
 * it first and turns every failure into null: a missing id, an unparsable id or an exception from
 * the lookup.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework;
using DataManagement.Common.Logging;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using static Autodesk.DataManagement.Client.Framework.Forms.Library;
using Autodesk.DataManagement.Client.Framework.Library;
using Autodesk.DataManagement.Client.Framework.Vault;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Forms.Currency;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Document.Objects;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Common;
using Connectivity.Request.Document;
using Connectivity.Request.Foundation;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault;
using Connectivity.Services.Document;
using Connectivity.Services.Foundation;
using Connectivity.Services.Job;
using Connectivity.Request.Foundation.Requests;
using Connectivity.ClientShared.Doc.Presentation.API;

namespace Connectivity.Explorer.DocumentPS
{
    public static class JobUtils
    {
        public static Connectivity.Services.Document.File GetFileFromJob(Connectivity.Services.Job.Job job)
        {
            // get the file id
            long fileVersionId;
            // Returns null without contacting the server when no usable id is found.
            if (!GetFileVersionIdFromJob(job, out fileVersionId))
            {
                return null;
            }

            // Get the file associated with this job
            Connectivity.Services.Document.File file = null;
            // Any exception from the lookup is swallowed, so callers cannot tell a failed lookup
            // from a job without a file, since both give null.
            try
            {
                file = DocServices.Instance.GetFileByVersionId(ExplorerApp.Instance.GetVdfConnection(), fileVersionId);
            }
            catch (Exception)
            {
            }
            return file;
        }

        public static bool GetFileVersionIdFromJob(Connectivity.Services.Job.Job job, out long fileVersionId)
        {
            fileVersionId = 0;
            // The first parameter named FileVersionIds or FileVersionId, in list order, wins. A
            // parameter that exists with an empty value still counts as found, so the EntityId
            // fallback is skipped and the method returns false.
            string fileVersionIdStr = (job.JobParams.FirstOrDefault(jp => jp.Name == "FileVersionIds" || jp.Name == "FileVersionId"))?.Value;
            if (fileVersionIdStr == null)
            {
                string entityClassId = (job.JobParams.FirstOrDefault(jp => jp.Name == "EntityClassId"))?.Value;
                // The comparison is exact and case-sensitive, so only an EntityClassId of "FILE"
                // lets EntityId stand in as the version id.
                if (entityClassId == "FILE")
                {
                    fileVersionIdStr = (job.JobParams.FirstOrDefault(jp => jp.Name == "EntityId"))?.Value;
                }
            }

            if (string.IsNullOrEmpty(fileVersionIdStr))
            {
                return false;
            }

            // The value must be a single integer. TryParse rejects anything else, such as "12,15",
            // returns false and leaves fileVersionId at 0.
            return long.TryParse(fileVersionIdStr, out fileVersionId);
        }
    }
}

/*
 * Queues work on the Vault job server for the current connection. AddCreateDwfJob and AddSheetsJob
 * each build a job object from the vault name and the target file version, then hand it to
 * SendToJobServer. SendToJobServer flattens the job's parameters into JobParamInfo entries and
 * submits them through the job queue service. It converts a failure into one of three JobProcessor
 * exception types based on the error code read through IVDF. IsJobServerEnable reports whether the
 * job queue is enabled on the same connection.
 */
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.Vault.EdmAddIn.Revit.AddinIOC;
using Connectivity.Services.Job;
using Connectivity.Services.Document;
using DynamoService;
using System;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl.Exceptions;
using Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils;
using Connectivity.Application.VaultBase;


namespace Autodesk.Vault.EdmAddIn.Revit.RevitCommonUtils.Impl
{
    [ActiveClass(typeof(IJobProcessor))]
    public class JobProcessor : IJobProcessor
    {
        #region Members
        private IVaultApplication _vaultApplication;
        private IVDF _vdf;
        #endregion

        #region Initialize

        public JobProcessor(IVaultApplication vaultApplication, IVDF vdf)
        {
            _vaultApplication = vaultApplication;
            _vdf = vdf;
        }

        #endregion

        #region IJobProcessor voidMembers
        public void AddCreateDwfJob(File vaultFile)
        {
            var dwfCreateJob = new DwfCreateJob(_vaultApplication.GetVaultName(), vaultFile.FileVersion.Id, vaultFile.FileVersion.Name);
            SendToJobServer(dwfCreateJob);
        }

        public void AddSheetsJob(FileVersion targetFileVersion, string sheetSetVaultFilePath,
            string dwfNamePrefix, SelectedSheetInfo[] sheetInfos, RevitPublishOption publishOption)
        {
            // The serializer is resolved from ClassFactory on each call, and the sheet list and
            // publish option travel as serialized strings among the job parameters.
            var jsonFormatter = ClassFactory.Resolve<IXmlStringSerializer>();
            var addSheetsJob = new AddSheetsJob(_vaultApplication.GetVaultName(), targetFileVersion.Id, targetFileVersion.Name, sheetSetVaultFilePath, dwfNamePrefix, jsonFormatter.Serialize(sheetInfos), jsonFormatter.Serialize(publishOption));
            SendToJobServer(addSheetsJob);
        }

        public void SendToJobServer(IJob dwfCreateJob)
        {
            var paramInfo = new List<JobParamInfo>();
            // Each key/value pair in the job's Params becomes one JobParamInfo, so the job object
            // alone decides which parameters the server receives.
            foreach (var key in dwfCreateJob.Params.Keys)
            {
                paramInfo.Add(new JobParamInfo(key, dwfCreateJob.Params[key]));
            }
            try
            {
                JobQueueServices.Instance.AddJob(
                     ConnectionManager.Instance.Connection,
                    dwfCreateJob.JobType,
                    paramInfo,
                    dwfCreateJob.Description,
                    10);
            }
            catch (Exception ex)
            {
                // Both the error code and the message are read from the caught exception through
                // IVDF, and the caught exception is kept as the inner exception whichever type is
                // thrown.
                string strErrorCode = _vdf.GetErrorCode(ex);
                string strErrorMessage = _vdf.GetMessage(ex);
                // Any code other than the two listed, including a null code, falls to the generic
                // JobProcessorException.
                switch (strErrorCode)
                {
                    case "240":
                        throw new JobProcessorTurnOffException(strErrorMessage, ex);
                    case "237":
                        throw new JobProcessorDuplicateJobException(strErrorMessage, ex);
                    default:
                        throw new JobProcessorException(strErrorMessage, ex);
                }
            }
        }
        #endregion

        #region IJobProcessor bool Members
        /// <summary>
        /// Determines whether [is job server enable].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is job server enable]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsJobServerEnable()
        {
            return JobQueueServices.Instance.GetJobQueueEnabled( ConnectionManager.Instance.Connection);
        }
        # endregion
    }
}

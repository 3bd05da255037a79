/*
 * Serves job rows whose columns can come either from the job itself or from the file attached to
 * it. Requested definitions are split by whether the viewable job provider knows their system
 * name. Job columns go straight to that provider. File columns are read through the pruned file
 * provider by turning each job into a file object and copying the values back onto the job. Both
 * the blocking and the background overloads follow that split and fetch file values first.
 */
using Connectivity.Explorer.Document;
using Connectivity.Request.Foundation.Currency;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS
{
    internal class JobPropertyProvider : MultiPropertyProvider
    {
        private PropertyProvider m_viewableJobPropertyProvider;
        private PropertyProvider m_filePropertyProvider;

        public JobPropertyProvider()
            : base(typeof(ExplorerJob))
        {
            m_viewableJobPropertyProvider = new ViewableJobPropertyProvider();
            Providers.Add(m_viewableJobPropertyProvider);
            // The grid layout type comes from the job provider, whose GetPersistentGridStateType
            // ignores the context string, so the empty context still yields the job queue grid
            // state.
            GridStateType = m_viewableJobPropertyProvider.GetPersistentGridStateType(String.Empty);

            // The two true flags make the file provider drop date-time properties with
            // dependencies and user-defined properties from its definitions.
            m_filePropertyProvider = new JobFilePropertyProvider(Resource.IDS_JOB_ALL_FILEPROPERTIES, true, true);
            Providers.Add(m_filePropertyProvider);
        }

        public override void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            PropertyDefinitionDictionary jobProps = null;
            PropertyDefinitionDictionary fileProps = null;

            SplitProperties(args.Definitions, out jobProps, out fileProps);

            // File values are fetched synchronously and handed over as one batch at 100 percent.
            // The job provider then reports its own batch through the same worker.
            if (fileProps.Count > 0)
            {
                PropertyRetrievalArguments moreFileArgs = new PropertyRetrievalArguments(args.RetrievalObjects, fileProps.Values);
                PropertyRetrievalIncrementalResults results = new PropertyRetrievalIncrementalResults(GetFilePropertyValues(moreFileArgs), fileProps.Values);

                worker.ReportProgress(100, results);
            }

            if (jobProps.Count > 0)
            {
                PropertyRetrievalArguments moreJobArgs = new PropertyRetrievalArguments(args.RetrievalObjects, jobProps.Values);
                m_viewableJobPropertyProvider.ValueProvider.GetPropertyValues(worker, moreJobArgs);
            }
        }

        public override PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            PropertyRetrievalValues explorerObjects = new PropertyRetrievalValues();

            PropertyDefinitionDictionary jobProps = null;
            PropertyDefinitionDictionary fileProps = null;

            SplitProperties(args.Definitions, out jobProps, out fileProps);

            if (fileProps.Count > 0)
            {
                PropertyRetrievalArguments moreFileArgs = new PropertyRetrievalArguments(args.RetrievalObjects, fileProps.Values);
                PropertyRetrievalValues results = GetFilePropertyValues(moreFileArgs);
                // File and job values go into one result set, each covering its own set of system
                // names.
                explorerObjects.Merge(results);
            }

            if (jobProps.Count > 0)
            {
                PropertyRetrievalArguments moreJobArgs = new PropertyRetrievalArguments(args.RetrievalObjects, jobProps.Values);
                PropertyRetrievalValues results = m_viewableJobPropertyProvider.ValueProvider.GetPropertyValues(moreJobArgs);
                explorerObjects.Merge(results);
            }

            return explorerObjects;
        }

        private PropertyRetrievalValues GetFilePropertyValues(PropertyRetrievalArguments args)
        {
            Dictionary<ExplorerJob, FileExplorerObject> jobToFileObjMap = new Dictionary<ExplorerJob, FileExplorerObject>();
            ICollection<IExplorerObject> subsetOfValidExplorerObjects = new List<IExplorerObject>();

            // Every retrieval object is cast to ExplorerJob and each job is added to the map once,
            // so a job listed twice would make Dictionary.Add throw. Jobs without a file are
            // mapped to null and left out of the file query.
            foreach (ExplorerJob jobObj in args.RetrievalObjects)
            {
                FileExplorerObject fileObj = null;
                Connectivity.Services.Document.File tempFile = JobUtils.GetFileFromJob(jobObj.Job);
                if (tempFile != null)
                {
                    fileObj = new FileExplorerObject(tempFile);
                    subsetOfValidExplorerObjects.Add(fileObj);
                }

                jobToFileObjMap.Add(jobObj, fileObj);
            }

            PropertyRetrievalArguments filePropArgs = new PropertyRetrievalArguments(subsetOfValidExplorerObjects, args.Definitions);
            // One call fetches values for all found files at once, rather than one call per job.
            PropertyRetrievalValues filePropVals = m_filePropertyProvider.ValueProvider.GetPropertyValues(filePropArgs);

            PropertyRetrievalValues explorerObjects = new PropertyRetrievalValues();
            foreach (ExplorerJob jobObj in args.RetrievalObjects)
            {
                FileExplorerObject fileObj = null;
                jobToFileObjMap.TryGetValue(jobObj, out fileObj);
                foreach (PropertyDefinition propDef in args.Definitions)
                {
                    object propVal;
                    if (fileObj != null)
                    {
                        propVal = filePropVals.GetValue(fileObj, propDef.SystemName);
                    }
                    else
                    {
                        // A job with no file gets the definition's default value, so every job
                        // gets an entry for every requested definition. For example, with job A
                        // (has a file), job B (none) and two definitions, four values are set, two
                        // of them defaults for B.
                        propVal = propDef.DefaultValue;
                    }
                    explorerObjects.SetValue(jobObj, propDef.SystemName, propVal);
                }

            }

            return explorerObjects;
        }

        private void SplitProperties(ICollection<PropertyDefinition> propDefinitions, out PropertyDefinitionDictionary jobProps, out PropertyDefinitionDictionary fileProps)
        {
            jobProps = new PropertyDefinitionDictionary();
            fileProps = new PropertyDefinitionDictionary();

            foreach (PropertyDefinition propDef in propDefinitions)
            {
                // Any definition the job provider does not know by system name is treated as a
                // file property, so unknown names end up in the file query.
                if (m_viewableJobPropertyProvider.Definitions.ContainsKey(propDef.SystemName))
                {
                    jobProps.Add(propDef);
                }
                else
                {
                    fileProps.Add(propDef);
                }
            }
        }
    }
}

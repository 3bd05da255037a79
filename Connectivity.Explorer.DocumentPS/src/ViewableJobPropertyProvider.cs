/*
 * Supplies the job-only columns of the job queue grid, acting as its own definition provider and
 * value provider. LoadDefinitions declares eleven columns, each keyed by a fixed system name
 * string. The private GetPropertyValues reads the matching field from the ExplorerJob for each row
 * and column. The same key strings drive the value switch and the grid state, which sets which
 * columns can be moved or grouped and which six are shown after a reset, so a key must match
 * exactly in all of these places. Background retrieval computes everything at once and reports a
 * single batch.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using Connectivity.Common;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.DocumentPS
{
    internal class ViewableJobPropertyProvider : PropertyProvider, PropertyProvider.IPropertyValueProvider, PropertyProvider.IPropertyDefinitionProvider
    {
        private class JobPropertyDefinitionIdentifiers
        {
            /// <summary>
            /// Each constant is the system name of one job column and is matched exactly by the
            /// switch in GetPropertyValues and by the grid state. Changing one here changes the key
            /// in all of those uses at once.
            /// </summary>
            public const string IdKey = @"Id!03CEEF21-C27D-42d1-8E72-591655E599F9!bigint";
            public const string TypeKey = @"Type!8EF40DB0-261E-4d49-8AA3-A2431479D015!nvarchar";
            public const string DescriptionKey = @"Description!15B741EF-9CB7-4e11-B93B-E16A10B17F43!nvarchar";
            public const string ReservedByKey = @"ReservedBy!F44711ED-E588-4e1d-A889-A8CF16441E82!nvarchar";
            public const string ReserveDateKey = @"ReserveDate!8476E22F-D900-4123-82EC-E332013037E8!datetime";
            public const string CreateDateKey = @"CreateDate!09995018-8C8C-4da7-8663-9FE54366064C!datetime";
            public const string CreatedByKey = @"CreatedBy!BC31839B-37FE-4991-AE3A-4A381167F5CC!nvarchar";
            public const string StatusKey = @"Status!B0C77883-B5EF-4324-B7DC-B60DEE5666FB!nvarchar";
            public const string ResultKey = @"Result!571E0E33-AFC3-46a1-9FDD-CD26148159D0!nvarchar";
            public const string VaultKey = @"Vault!4784B5A3-3D7D-4b72-8243-B53A3FE5F256!nvarchar";
            public const string PriorityKey = @"Priority!{1E0FCEE3-EA5D-4FB4-B1C5-71C807335B1F}!int";
        }

        public ViewableJobPropertyProvider()
            : base(typeof(ExplorerJob))
        {
            // The instance registers itself in both roles, so calls made through
            // DefinitionProvider or ValueProvider land on this class's own methods;
            // JobPropertyProvider calls in through ValueProvider.
            DefinitionProvider = this as IPropertyDefinitionProvider;
            ValueProvider = this as IPropertyValueProvider;
            Name = Resource.allJobProperties;
        }

        #region IPropertyDefinitionProvider Members


        public PropertyDefinitionDictionary LoadDefinitions()
        {
            // A new dictionary is built on each call. Id and Priority are typed as integers, both
            // dates as date-time, and the other seven as strings. Display names come from
            // resources, not from the keys.
            PropertyDefinitionDictionary results = new PropertyDefinitionDictionary();
            // One variable is reused for all eleven definitions, but each is a new object, so
            // later settings never alter definitions already added.
            PropertyDefinition hiddenFileProp = new PropertyDefinition(JobPropertyDefinitionIdentifiers.IdKey);
            hiddenFileProp.DataType = PropertyDefinition.EDataType.eInt; //force right aligne even when get value as string
            hiddenFileProp.DisplayName = Resource.jobPropertyNameId;
            results.Add(hiddenFileProp);

            hiddenFileProp = new PropertyDefinition(JobPropertyDefinitionIdentifiers.PriorityKey);
            hiddenFileProp.DataType = PropertyDefinition.EDataType.eInt; //force right aligne even when get value as string
            hiddenFileProp.DisplayName = Resource.jobPropertyPriorityId;
            results.Add(hiddenFileProp);

            hiddenFileProp = new PropertyDefinition(JobPropertyDefinitionIdentifiers.TypeKey);
            hiddenFileProp.DataType = PropertyDefinition.EDataType.eString;
            hiddenFileProp.DisplayName = Resource.jobPropertyNameType;
            results.Add(hiddenFileProp);

            hiddenFileProp = new PropertyDefinition(JobPropertyDefinitionIdentifiers.DescriptionKey);
            hiddenFileProp.DataType = PropertyDefinition.EDataType.eString;
            hiddenFileProp.DisplayName = Resource.jobPropertyNameDescription;
            results.Add(hiddenFileProp);

            hiddenFileProp = new PropertyDefinition(JobPropertyDefinitionIdentifiers.ReservedByKey);
            hiddenFileProp.DataType = PropertyDefinition.EDataType.eString;
            // This ReservedBy column is filled from Job.ClientName in GetPropertyValues.
            hiddenFileProp.DisplayName = Resource.jobPropertyNameJobProcessor;
            results.Add(hiddenFileProp);

            hiddenFileProp = new PropertyDefinition(JobPropertyDefinitionIdentifiers.ReserveDateKey);
            hiddenFileProp.DataType = PropertyDefinition.EDataType.eDateTime;
            hiddenFileProp.DisplayName = Resource.jobPropertyNameStartedProcessing;
            results.Add(hiddenFileProp);

            hiddenFileProp = new PropertyDefinition(JobPropertyDefinitionIdentifiers.CreateDateKey);
            hiddenFileProp.DataType = PropertyDefinition.EDataType.eDateTime;
            hiddenFileProp.DisplayName = Resource.jobPropertyNameSubmitted;
            results.Add(hiddenFileProp);

            hiddenFileProp = new PropertyDefinition(JobPropertyDefinitionIdentifiers.CreatedByKey);
            hiddenFileProp.DataType = PropertyDefinition.EDataType.eString;
            hiddenFileProp.DisplayName = Resource.jobPropertyNameSubmittedBy;
            results.Add(hiddenFileProp);

            hiddenFileProp = new PropertyDefinition(JobPropertyDefinitionIdentifiers.StatusKey);
            hiddenFileProp.DataType = PropertyDefinition.EDataType.eString;
            hiddenFileProp.DisplayName = Resource.jobPropertyNameStatus;
            results.Add(hiddenFileProp);

            hiddenFileProp = new PropertyDefinition(JobPropertyDefinitionIdentifiers.ResultKey);
            hiddenFileProp.DataType = PropertyDefinition.EDataType.eString;
            // The Result column is filled from Job.StatusMessage.
            hiddenFileProp.DisplayName = Resource.jobPropertyNameResult;
            results.Add(hiddenFileProp);

            hiddenFileProp = new PropertyDefinition(JobPropertyDefinitionIdentifiers.VaultKey);
            hiddenFileProp.DataType = PropertyDefinition.EDataType.eString;
            hiddenFileProp.DisplayName = Resource.jobPropertyNameVault;
            results.Add(hiddenFileProp);

            return results;
        }

        #endregion

        #region IPropertyValueProvider Members

        /// <summary>
        /// All values are computed through the blocking overload and reported as one batch at 100
        /// percent, so no partial results are reported.
        /// </summary>
        public void GetPropertyValues(BackgroundWorker worker, PropertyRetrievalArguments args)
        {
            PropertyRetrievalIncrementalResults results = new PropertyRetrievalIncrementalResults(GetPropertyValues(args), args.Definitions);

            worker.ReportProgress(100, results);
        }

        public PropertyRetrievalValues GetPropertyValues(PropertyRetrievalArguments args)
        {
            PropertyRetrievalValues values = new PropertyRetrievalValues();

            // Each retrieval object must be an ExplorerJob, or the foreach cast throws. For 3 jobs
            // and 4 definitions, the helper runs 12 times, once per cell.
            foreach (ExplorerJob retrievalObject in args.RetrievalObjects)
            {
                foreach (PropertyDefinition def in args.Definitions)
                {
                    GetPropertyValues(values, retrievalObject, def);
                }
            }
            return values;
        }

        /// <summary>
        /// The tooltip is the displayed text unchanged. The next three members return no text
        /// override, no header image and no style change for every column.
        /// </summary>
        public string GetDataTip(IExplorerObject explorerObject, PropertyDefinition propDef, object currentCellValue, string strDisplayValue)
        {
            return strDisplayValue;
        }

        public string GetCellTextOverride(IExplorerObject explorerObject, PropertyDefinition propDef, string strCurrentValue, object currentValue)
        {
            return null;
        }

        public Image GetPropertyHeaderImage(PropertyDefinition propDef)
        {
            return null;
        }

        public void ModifyCellStyle(IExplorerObject explorerObject, PropertyDefinition propDef, object cellValue, AppearanceObject appearance)
        {
        }

        /// <summary>
        /// The context is ignored, so every caller gets the job queue grid state type.
        /// </summary>
        public Type GetPersistentGridStateType(string context) { return typeof(JobQueueViewControlGridState); }

        #region IPropertyEditor Members

        /// <summary>
        /// No editor is offered, and the setter discards whatever it is given.
        /// </summary>
        public IPropertyEditor PropertyEditor { get { return null; } set { } }

        #endregion

        #endregion


        #region PropertyRetrievalMethods

        private void GetPropertyValues(PropertyRetrievalValues values, ExplorerJob retrievalObject, PropertyDefinition def)
        {
            // Each key in JobPropertyDefinitionIdentifiers has its own case. Any other system name
            // gets an empty string.
            switch (def.SystemName)
            {
                case JobPropertyDefinitionIdentifiers.IdKey:
                    values.SetValue(retrievalObject, def.SystemName, retrievalObject.Job.Id);
                    break;
                case JobPropertyDefinitionIdentifiers.TypeKey:
                    values.SetValue(retrievalObject, def.SystemName, retrievalObject.Job.Type);
                    break;
                case JobPropertyDefinitionIdentifiers.DescriptionKey:
                    values.SetValue(retrievalObject, def.SystemName, retrievalObject.Job.Description);
                    break;
                case JobPropertyDefinitionIdentifiers.ReservedByKey:
                    values.SetValue(retrievalObject, def.SystemName, retrievalObject.Job.ClientName);
                    break;
                case JobPropertyDefinitionIdentifiers.ReserveDateKey:
                    // DateTime.MinValue counts as unset. No value is stored, so the cell stays
                    // empty instead of showing the minimum date; the same holds for CreateDate
                    // below.
                    if (retrievalObject.Job.ReserveDate != DateTime.MinValue)
                    {
                        values.SetValue(retrievalObject, def.SystemName, retrievalObject.Job.ReserveDate);
                    }
                    break;
                case JobPropertyDefinitionIdentifiers.CreateDateKey:
                    if (retrievalObject.Job.CreateDate != DateTime.MinValue)
                    {
                        values.SetValue(retrievalObject, def.SystemName, retrievalObject.Job.CreateDate);
                    }
                    break;
                case JobPropertyDefinitionIdentifiers.CreatedByKey:
                    values.SetValue(retrievalObject, def.SystemName, retrievalObject.Job.CreatedBy);
                    break;
                case JobPropertyDefinitionIdentifiers.StatusKey:
                    // Status is read from the ExplorerJob wrapper rather than from its Job, unlike
                    // the other columns.
                    values.SetValue(retrievalObject, def.SystemName, retrievalObject.Status);
                    break;
                case JobPropertyDefinitionIdentifiers.ResultKey:
                    values.SetValue(retrievalObject, def.SystemName, retrievalObject.Job.StatusMessage);
                    break;
                case JobPropertyDefinitionIdentifiers.VaultKey:
                    values.SetValue(retrievalObject, def.SystemName, retrievalObject.Job.VaultName);
                    break;
                case JobPropertyDefinitionIdentifiers.PriorityKey:
                    values.SetValue(retrievalObject, def.SystemName, retrievalObject.Job.Priority);
                    break;
                default:
                    {
                        values.SetValue(retrievalObject, def.SystemName, String.Empty);
                        break;
                    }
            }
        }

        /// <summary>
        /// Values are computed from each job on every request and this class keeps none in fields,
        /// so there is nothing to clear.
        /// </summary>
        public void ClearDynamicPropertyValues(IList<IExplorerObject> explorerObjects)
        {

        }

        /// <summary>
        /// Grid layout for the job queue view. The constructor marks all eleven columns as movable
        /// and groupable, and Reset sets the six columns shown by default.
        /// </summary>
        internal class JobQueueViewControlGridState : GridState
        {
            public const string ContextName = "Job Queue View GridState";

            public JobQueueViewControlGridState()
            {
                // One ColumnMetaData object is shared by all eleven entries, so changing a flag on
                // it changes it for every column.
                ColumnMetaData jobGroupingCellInfo = new ColumnMetaData();
                jobGroupingCellInfo.CanBeMoved = true;
                jobGroupingCellInfo.CanBeGrouped = true;
                ColumnSetupInfo.Add(JobPropertyDefinitionIdentifiers.IdKey, jobGroupingCellInfo);
                ColumnSetupInfo.Add(JobPropertyDefinitionIdentifiers.PriorityKey, jobGroupingCellInfo);
                ColumnSetupInfo.Add(JobPropertyDefinitionIdentifiers.TypeKey, jobGroupingCellInfo);
                ColumnSetupInfo.Add(JobPropertyDefinitionIdentifiers.DescriptionKey, jobGroupingCellInfo);
                ColumnSetupInfo.Add(JobPropertyDefinitionIdentifiers.ReservedByKey, jobGroupingCellInfo);
                ColumnSetupInfo.Add(JobPropertyDefinitionIdentifiers.ReserveDateKey, jobGroupingCellInfo);
                ColumnSetupInfo.Add(JobPropertyDefinitionIdentifiers.CreateDateKey, jobGroupingCellInfo);
                ColumnSetupInfo.Add(JobPropertyDefinitionIdentifiers.CreatedByKey, jobGroupingCellInfo);
                ColumnSetupInfo.Add(JobPropertyDefinitionIdentifiers.StatusKey, jobGroupingCellInfo);
                ColumnSetupInfo.Add(JobPropertyDefinitionIdentifiers.ResultKey, jobGroupingCellInfo);
                ColumnSetupInfo.Add(JobPropertyDefinitionIdentifiers.VaultKey, jobGroupingCellInfo);

                AutoColumnResize = false;
            }

            public override void Reset()
            {
                // Reset ends with Id, Priority, Status, Description, CreateDate and CreatedBy as
                // the default columns. Type, ReservedBy, ReserveDate, Result and Vault have setup
                // entries but are not added here.
                this.Columns.Clear();
                base.Reset();

                Columns.Add(JobPropertyDefinitionIdentifiers.IdKey);
                Columns.Add(JobPropertyDefinitionIdentifiers.PriorityKey);
                Columns.Add(JobPropertyDefinitionIdentifiers.StatusKey);
                Columns.Add(JobPropertyDefinitionIdentifiers.DescriptionKey);
                Columns.Add(JobPropertyDefinitionIdentifiers.CreateDateKey);
                Columns.Add(JobPropertyDefinitionIdentifiers.CreatedByKey);

                // Set again after base.Reset so the reset layout keeps automatic resizing off, as
                // after construction.
                AutoColumnResize = false;
            }
        }
        #endregion

    }
}

/*
 * Builds a file transmittal PDF report from a report definition template and a list of explorer
 * objects. FileTransmittalReport first resolves the template. A vault template is downloaded into
 * the working folder; any other template is used as a local path. It then loads the template as
 * XML, fills the report's data table and picks an output file name that does not clash, before
 * passing control to the base report class. FileTransmittalReportDataTableProvider localizes
 * static text in that same XmlDocument, reads the data fields the template declares, fetches
 * matching property values in pages and builds one row per object. SetParameters supplies values
 * only for the parameters the template declares.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Common.Vault;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Foundation;
using Connectivity.Explorer.Framework;
using static Connectivity.Explorer.Framework.PropertyProvider;
using Connectivity.Request.Document;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Runtime;
using Connectivity.Request.Vault;
using Microsoft.Reporting.WinForms;
using Library = Autodesk.DataManagement.Client.Framework.Forms.Library;
using FileRequests = Connectivity.Request.Document.Request.File;
using WorkingFolderRequests = Connectivity.Request.Vault.Request.WorkingFolders;
namespace Connectivity.Explorer.DocumentPS
{
    class FileTransmittalReport : TransmittalReport
    {
        // Format of the file name.
        private const string m_format = "_yyyyMMdd";
        private const string  m_ext = ".pdf";
        /// <summary>
        /// The output name is this prefix, the date suffix and the extension, for example
        /// Transmittal_&lt;yyyyMMdd&gt;.pdf.
        /// </summary>
        private const string TransmittalReportPrefix = "Transmittal";

        /// <summary>
        /// Vault root path. It is used to find the working folder mapping and to turn the
        /// template's vault path into a local path.
        /// </summary>
        private const string VIRTUAL_ROOT = "$";

        #region Report parameter
        /// <summary>
        /// These names must match the template's parameter names exactly, because SetParameters
        /// compares them with a case-sensitive switch.
        /// </summary>
        private const string ReportParam_UserName = "Report_UserName";
        private const string ReportParam_Date = "Report_Date";
        private const string ReportParam_Source = "Report_Source";
        private const string ReportParam_Action = "Report_Action";
        private const string ReportParam_Destination = "Report_Destination";
        private const string ReportParam_FilesCountAndSize = "Report_FilesCountAndSize";
        #endregion

        /// <summary>
        /// Stores the inputs without checking them. Sources must be non-null if the template
        /// declares Report_Source, because ConstructSourceParameter reads its Length.
        /// </summary>
        public FileTransmittalReport(List<IExplorerObject> objects, TemplatePath templatePath, string[] sources, string action, string destination, string filesCountAndSize)
        {
            Sources = sources;
            Action = action;
            Destination = destination;
            FilesCountAndSize = filesCountAndSize;
            ExplorerObjects = objects;
            TemplatePath = templatePath;
        }

        #region Props
        public string[] Sources { get; private set; }
        public string Action { get; private set; }
        public string Destination { get; private set; }
        public string FilesCountAndSize { get; private set; }
        public List<IExplorerObject> ExplorerObjects { get; private set; }
        public TemplatePath TemplatePath { get; private set; }
        #endregion

        /// <summary>
        /// Resolves and loads the template, fills TemplateDoc and ReportDataTable, and sets
        /// FileName. Only then does it call the base implementation, so these must all be set
        /// before that call.
        /// </summary>
        protected override void ConstructReport(string reportFilePath)
        {
            string templatePath = String.Empty;

            // Based on the selection of Template provider we will determine where the repoort is comming from,
            // If it is from Vault we will download the file in a temp location and then read the RDL.
            if(TemplatePath.PathType == TemplatePathType.VaultPath)
            {
                // Looks up the vault file at the template's vault path so that its FileVersion can
                // be downloaded below.
                FileRequests.FindFileByPath findFile = new FileRequests.FindFileByPath(ConnectionManager.Instance.Connection, TemplatePath.Path);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(findFile);
                Connectivity.Services.Document.File file = findFile.Result;

                // Gets the physical folder mapped to the vault root; the mapping is needed to
                // build a local path for the download.
                WorkingFolderRequests.RetrievePhysicalPath retrievePath =
                    new WorkingFolderRequests.RetrievePhysicalPath(ConnectionManager.Instance.Connection, VIRTUAL_ROOT, true);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(retrievePath);

                // Maps the template's vault path under "$" onto the working folder, so the file
                // lands at a predictable local path.
                string localPath = RequestWrapper.LocalPathFromVirtualPathRequestWrapper(TemplatePath.Path, VIRTUAL_ROOT, 
                                                retrievePath.Result);

                FileRequests.DownloadFileVersion download =
                    new FileRequests.DownloadFileVersion(ConnectionManager.Instance.Connection, file.FileVersion, localPath, true);
                RequestRuntimeManager.Instance.RequestExecutor.Execute(download);

                // localPath is kept only when the download succeeds. Otherwise templatePath stays
                // empty, the Exists check fails and the load throws a localized exception.
                if(download.Result == true)
                {
                    templatePath = localPath;
                }
            }
            else
            {
                templatePath = TemplatePath.Path;
            }

            if (!System.IO.File.Exists(templatePath))
            {
                throw new Exception(string.Format(Resource.TransmittalReportUnableLoadTemplate, templatePath));
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(templatePath);

            // TemplateDoc and the provider share this one XmlDocument instance. The localization
            // the provider applies while building the table is therefore visible through
            // TemplateDoc.
            TemplateDoc = doc;

            FileTransmittalReportDataTableProvider tableProvider =
                new FileTransmittalReportDataTableProvider(doc, ExplorerObjects);
            // Reading Table triggers generation here. It is null if a ReportDataException
            // occurred, because the provider shows the error and returns null.
            ReportDataTable = tableProvider.Table;

            // The current date in the current culture gives the suffix, for example _<yyyyMMdd>.
            string suffix = DateTime.Now.ToString(m_format, DateTimeFormatInfo.CurrentInfo);
            string middle = TransmittalReportPrefix + suffix;
            FileName = middle + m_ext;

            // Numbered names are tried only when the target folder exists. A name that is free
            // already needs no change.
            if (Directory.Exists(reportFilePath))
            {
                int index = 1;
                DirectoryInfo pathDir = new DirectoryInfo(reportFilePath);
                while (pathDir.GetFiles(FileName, SearchOption.TopDirectoryOnly).Length != 0)
                {
                    // Tries Transmittal_<yyyyMMdd>(1).pdf, then (2), and so on, until no file with
                    // that name is in the folder's top level.
                    FileName = middle + "(" + index++.ToString() + ").pdf";
                }
            }

            // Generate and export the report.
            base.ConstructReport(reportFilePath);
        }

        /// <summary>
        /// Joins the sources with a line break between them and none at the end. For example,
        /// ["A","B"] gives "A" + NewLine + "B", and an empty array gives an empty string.
        /// </summary>
        private string ConstructSourceParameter()
        {
            string sources = string.Empty;
            for (int index = 0; index < Sources.Length; index++)
            {
                if (index == (Sources.Length - 1))
                {
                    sources += Sources[index];
                }
                else
                {
                    sources += Sources[index] + Environment.NewLine;
                }
            }

            return sources;
        }

        /// <summary>
        /// Builds values only for parameters the template declares, in its order. Unknown parameter
        /// names are skipped, and known names the template lacks are never added.
        /// </summary>
        public override List<ReportParameter> SetParameters(ReportParameterInfoCollection reportParams)
        {
            // The connection's user name is read once, before the loop.
            string userName = ConnectionManager.Instance.Connection.UserName;

            List<ReportParameter> reportParameters = new List<ReportParameter>();
            foreach (ReportParameterInfo param in reportParams)
            {
                switch (param.Name)
                {
                    case ReportParam_UserName:
                        reportParameters.Add(
                            new ReportParameter(ReportParam_UserName, userName)
                        );
                        break;
                    case ReportParam_Date:
                        // Formats the current date and time with the current culture, at the
                        // moment the parameters are built.
                        reportParameters.Add(
                            new ReportParameter(ReportParam_Date, DateTime.Now.ToString(CultureInfo.CurrentCulture))
                        );
                        break;
                    case ReportParam_Source:
                        reportParameters.Add(
                            new ReportParameter(ReportParam_Source, ConstructSourceParameter())
                        );
                        break;
                    case ReportParam_Action:
                        reportParameters.Add(
                            new ReportParameter(ReportParam_Action, Action)
                        );
                        break;
                    case ReportParam_Destination:
                        reportParameters.Add(
                            new ReportParameter(ReportParam_Destination, Destination)
                        );
                        break;
                    case ReportParam_FilesCountAndSize:
                        reportParameters.Add(
                            new ReportParameter(ReportParam_FilesCountAndSize, FilesCountAndSize)
                        );
                        break;
                }
            }

            return reportParameters;
        }
    }

    /// <summary>
    /// Turns the template XML and explorer objects into the DataTable the report binds to. The
    /// table is built lazily, at most once per instance.
    /// </summary>
    class FileTransmittalReportDataTableProvider
    {
        #region Constants for report dataset element names

        /// <summary>
        /// Name given to the generated DataTable.
        /// </summary>
        private const string ReportDataSetName = "ReportDataSet";

        /// <summary>
        /// The template's dataset must carry exactly this Name attribute; only its DataField
        /// entries become property keys.
        /// </summary>
        public const string ReportDataSourceName = "AutodeskVault_ReportDataSource";
        /// <summary>
        /// Column added to every table for each object's file path. It is filled separately from
        /// the property values.
        /// </summary>
        private const string FilePathKey = "FilePath";

        // namespace
        private const string rdlNamespace = "http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition";
        /// <summary>
        /// Report designer namespace. Its "rd" prefix is needed to match the LocID attribute on
        /// Value nodes.
        /// </summary>
        private const string rdNamespace = "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner";

        private const string FilePathFieldName = "FilePath";
        private const string FilePathFieldValue = "=Fields!FilePath.Value";
        #endregion

        /// <summary>
        /// Cached result of GenerateDataTable. A null result from a failed build is regenerated on
        /// the next Table read.
        /// </summary>
        private DataTable mDataTable;
        private XmlDocument mTemplateDoc;
        private List<IExplorerObject> mExplorerObject;

        public FileTransmittalReportDataTableProvider(XmlDocument templateDoc, List<IExplorerObject> objects)
        {
            mTemplateDoc = templateDoc;
            mExplorerObject = objects;
        }

        /// <summary>
        /// Builds the table on first access and caches it. Localization therefore changes the
        /// template only on the first successful build.
        /// </summary>
        public DataTable Table
        {
            get
            {
                if (mDataTable == null)
                {
                    mDataTable = GenerateDataTable();
                }

                return mDataTable;
            }
        }

        #region Initilization

        // Create a new DataTable for the .rdlc report
        private DataTable GenerateDataTable()
        {
            // The steps run in a fixed order. Localization edits the template first, then the
            // template's data fields decide which definitions are loaded, and those definitions
            // decide which values are fetched and which columns exist.
            try
            {
                // Localize the report
                LocalizeReport(mTemplateDoc);

                // Read the list of properties
                List<string> propertyKeys = ReadReportPropertyKeys(mTemplateDoc);

                // Retrieve the corresponding property definitons
                List<PropertyDefinition> propDefs =
                    GetReportPropertyDefinitions(propertyKeys);

                // Retrieve the property values
                PropertyRetrievalValues propertyValues =
                    GetReportPropertyValues(propDefs, mExplorerObject);

                // Assemble the data table
                return AssembleDataTable(mExplorerObject, propDefs, propertyValues);
            }
            catch (ReportDataException exp)
            {
                // Show a message box presenting the problem.
                Library.ShowError(exp, exp.Caption);
            }
            catch
            {
                //Other problems (unexpected).
                throw;
            }

            // Reached only after a ReportDataException has been shown to the user; the caller
            // receives a null table.
            return null;
        }

        // Read resource strings from the application and populate
        // the .rdlc report template. Each static Value node with a
        // LocID attribute gets the application string resource of
        // that name, if there is one.
        private void LocalizeReport(XmlDocument templateDoc)
        {
            // Localization is best effort. Any exception leaves the nodes processed so far
            // localized and the rest with their template text.
            try
            {
                // Take each Value node with a LocID attribute in the report.
                XmlNamespaceManager nameSpace = new XmlNamespaceManager(templateDoc.NameTable);
                nameSpace.AddNamespace("rdl", rdlNamespace);
                nameSpace.AddNamespace("rd", rdNamespace);
                // Selects every rdl Value element that has an rd:LocID attribute, anywhere in the
                // document.
                XmlNodeList valueNodes = templateDoc.DocumentElement.SelectNodes("//rdl:Value[@rd:LocID]", nameSpace);
                foreach (XmlNode valueNode in valueNodes)
                {
                    // If it is not expression, we could localize it
                    string value = valueNode.InnerText;
                    // Only empty values or values not starting with "=" are localized. Values
                    // starting with "=" are report expressions and stay untouched.
                    if ((string.IsNullOrEmpty(value) == true) || (value.StartsWith("=") == false))
                    {
                        // The attribute is read by its qualified name "rd:LocID", so the template
                        // must use the "rd" prefix for this lookup to find it.
                        string locIDAttribute = valueNode.Attributes["rd:LocID"].Value;

                        // If we found a LocID attribute, we could localize the node
                        if (string.IsNullOrEmpty(locIDAttribute) == false)
                        {
                            // Get the localized string from LocID attribute
                            string localizedValue = Resource.ResourceManager.GetString(locIDAttribute);
                            // A resource key that is missing or empty keeps the template's own
                            // text.
                            if (string.IsNullOrEmpty(localizedValue) == false)
                            {
                                // Update value node's InnerText to localized value
                                valueNode.InnerText = localizedValue;
                            }
                        }
                    }
                }
            }
            catch
            {
                // If we have failed to localize, use the default strings.
            }
        }

        // Read the reportParams so we know which properties we need to get
        private List<PropertyDefinition> GetReportPropertyDefinitions(List<string> propertyKeys)
        {
            // Any failure is rethrown as PROPERTY_NAME_LOAD_FAILED, which GenerateDataTable shows
            // in a message box.
            try
            {
                List<PropertyDefinition> reportPropDefs = new List<PropertyDefinition>();

                // get a list of all our properties
                ICollection<PropertyDefinition> allPropDefs =
                    ExplorerApp.PropertyManager.GetProviderCache(typeof(FileExplorerObject)).Definitions.Values;


                // The result follows the provider cache's order, not the template's. Template keys
                // with no matching SystemName produce no definition and later no column.
                foreach (PropertyDefinition prop in allPropDefs)
                {
                    // Writes each available property's display name to the trace output.
                    System.Diagnostics.Trace.WriteLine(prop.DisplayName);

                    // Add this PropertyDefinition if the report node references it
                    if (propertyKeys.Contains(prop.SystemName))
                    {
                        reportPropDefs.Add(prop);
                    }
                }

                return reportPropDefs;
            }
            catch (Exception exp)
            {
                throw new ReportDataException(ReportDataException.ErrorCause.PROPERTY_NAME_LOAD_FAILED, exp);
            }
        }

        // Read the PropertyRetrievalValues from the selected FilePropDefCache
        private PropertyRetrievalValues GetReportPropertyValues(List<PropertyDefinition> propDefs,
            List<IExplorerObject> objects)
        {
            try
            {
                PropertyRetrievalValues propertyValues = new PropertyRetrievalValues();

                // Get the Property Retrieval Values
                if (objects.Count > 0)
                {
                    // Values are requested at most 100 objects at a time, and the per-page results
                    // are merged into one set.
                    int pageSize = 100;

                    // Get pages of explorer objects to ensure we don't lose values for long lists.
                    int total = objects.Count;
                    int index = 0;
                    while (index < total)
                    {
                        List<IExplorerObject> explorerObjects = new List<IExplorerObject>();
                        // For 250 objects the pages hold 100, 100 and 50, and index advances to
                        // 100, 200 and then 250.
                        int count = Math.Min(pageSize, total - index);
                        explorerObjects.AddRange(objects.GetRange(index, count));

                        // Now get the property values.
                        PropertyRetrievalArguments arguments = new PropertyRetrievalArguments(explorerObjects, propDefs);
                        PropertyRetrievalValues values =
                            ExplorerApp.PropertyManager.GetProviderCache(typeof(FileExplorerObject)).ValueProvider.GetPropertyValues(arguments);

                        propertyValues.Merge(values);

                        // Continue on to the next page of files.
                        index += count;
                    }

                }

                // An empty object list skips retrieval and returns an empty value set, which leads
                // to a table with columns and no rows.
                return propertyValues;
            }
            catch (Exception exp)
            {
                throw new ReportDataException(ReportDataException.ErrorCause.PROPERTY_VALUE_LOAD_FAILED, exp);
            }
        }

        private DataTable AssembleDataTable(List<IExplorerObject> objects,
            List<PropertyDefinition> propDefs, PropertyRetrievalValues values)
        {
            try
            {
                // Create the data table and all of its columns
                DataTable reportDataTable = new DataTable(ReportDataSetName);

                // Remember which columns are date columns so we can optimize writing values to the row.

                Dictionary<string, string> dateTypeColumns = new Dictionary<string, string>();
                // Creates one column per definition, named by its SystemName, so row keys from the
                // value set line up with the columns.
                foreach (PropertyDefinition propDef in propDefs)
                {
                    Type dataType = PropertyValueDataType(propDef);
                    DataColumn column;
                    // Date properties get a string column and are recorded by name, so their
                    // values can be written as culture-formatted text.
                    if (dataType == typeof(DateTime))
                    {
                        dateTypeColumns.Add(propDef.SystemName, propDef.DataType.ToString().ToLower());

                        column = new DataColumn(propDef.SystemName, typeof(string));
                    }
                    else
                    {
                        column = new DataColumn(propDef.SystemName, dataType);
                    }

                    reportDataTable.Columns.Add(column);
                }

                // We will need a file path also.
                DataColumn filePathColumn = new DataColumn(FilePathKey, typeof(string));
                // FilePath is added after the property columns. A property whose SystemName is
                // also "FilePath" would make this Add throw, which surfaces as
                // DATATABLE_ASSEMBLY_FAILED.
                reportDataTable.Columns.Add(filePathColumn);

                // Assemble the rows of the table...
                foreach (IExplorerObject obj in objects)
                {
                    // Objects with no retrieved values get no row at all.
                    if (values.HasValues(obj))
                    {
                        // Create a new row 
                        DataRow row = reportDataTable.NewRow();

                        // Assign the column values from the property retrieval values.
                        foreach (string key in values.GetValueKeys(obj))
                        {
                            // Value keys without a matching column are ignored.
                            if (reportDataTable.Columns.Contains(key))
                            {
                                object value = values.GetValue(obj, key);

                                // Null values become DBNull, because a DataRow cannot hold a CLR
                                // null.
                                if (value == null)
                                {
                                    // Empty values may be returned for properties
                                    // that don't exist for single filtered files (like a
                                    // folder). assign DBNull in this case.
                                    row[key] = DBNull.Value;
                                }
                                else if (dateTypeColumns.ContainsKey(key) == true)
                                {
                                    // Convert from dateTime to String
                                    row[key] = ((DateTime)value).ToString(CultureInfo.CurrentCulture);
                                }
                                else
                                {
                                    // Other values go in unchanged, so they must fit the column
                                    // type chosen by PropertyValueDataType.
                                    row[key] = value;
                                }
                            }
                        }

                        // The path comes from the object as a FileExplorerObject. Any exception
                        // here is rethrown as DATATABLE_ASSEMBLY_FAILED by the catch below.
                        FileExplorerObject file = obj as FileExplorerObject;
                        row[FilePathKey] = TransmittalReportUtils.GetFilePath(new Connectivity.Services.Document.File(file.File));

                        // Add the row to the table
                        reportDataTable.Rows.Add(row);
                    }
                }

                return reportDataTable;
            }
            catch (Exception exp)
            {
                throw new ReportDataException(ReportDataException.ErrorCause.DATATABLE_ASSEMBLY_FAILED, exp);
            }
        }

        // Construct the correct type for the data table column for a given property value type
        public Type PropertyValueDataType(PropertyDefinition def)
        {
            Type dataType = null;

            // Properties with a non-empty value list always map to string, whatever their declared
            // data type.
            if (def.ValueList != null && def.ValueList.Count > 0)
                dataType = typeof(string);
            else
            {
                switch (def.DataType)
                {
                    case PropertyDefinition.EDataType.BOOL:
                        dataType = typeof(bool);
                        break;
                    case PropertyDefinition.EDataType.DATE:
                        dataType = typeof(DateTime);
                        break;
                    // Integer properties are stored as double.
                    case PropertyDefinition.EDataType.INT:
                        dataType = typeof(double);
                        break;
                    case PropertyDefinition.EDataType.STRING:
                        dataType = typeof(string);
                        break;
                    case PropertyDefinition.EDataType.NA:
                    default:
                        dataType = typeof(string);
                        break;
                }
            }
            return dataType;
        }

        private List<string> ReadReportPropertyKeys(XmlDocument templateDoc)
        {
            try
            {
                List<string> propertyKeys = new List<string>();

                // Initialize the list of property keys that are present in the report template.

                XmlNamespaceManager nameSpace = new XmlNamespaceManager(templateDoc.NameTable);
                nameSpace.AddNamespace("rdl", rdlNamespace);

                // Check each Value node to see if it is in the report data fields
                XmlNodeList dataFieldNodes = templateDoc.SelectNodes(
                    string.Format("//rdl:DataSet[@Name='{0}']//rdl:DataField", FileTransmittalReportDataTableProvider.ReportDataSourceName),
                    nameSpace);

                // Each DataField's text becomes a property key. Duplicate fields give duplicate
                // keys, which only repeat the Contains match.
                foreach (XmlNode dataFieldNode in dataFieldNodes)
                {
                    string name = dataFieldNode.InnerText;
                    propertyKeys.Add(name);
                }

                return propertyKeys;
            }
            catch (Exception exp)
            {
                throw new ReportDataException(ReportDataException.ErrorCause.SYSTEM_PROPERTIES_RETRIEVAL_FAILED, exp);
            }

        }

        #endregion
    }
}
